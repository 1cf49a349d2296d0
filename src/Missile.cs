/*
 * MonoBehaviour with empty Start and Update hooks plus a Mode enum.
 */
using UnityEngine;

public class Missile : MonoBehaviour
{

	void Start ()
	{
	
	}

	void Update ()
	{

	}

    public enum Mode
    {
        Follow,
        Attack
    }
}
