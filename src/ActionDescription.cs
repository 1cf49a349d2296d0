/*
 * Pairs a Rewired input action with general, positive and negative description text.
 */
using Rewired;

public class ActionDescription
{
	public InputAction action;

	public string Description;

	public string PositiveDescription;

	public string NegativeDescription;
}
