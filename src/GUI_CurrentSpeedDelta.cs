/*
 * Stretches a sprite up to maxLenght in proportion to the speed change, which is divided by scale
 * and clamped to between -1 and 1. The sprite is flattened while the speed sensor is damaged.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class GUI_CurrentSpeedDelta : UpdateEveryBase {

    UIWidget sprite;
    Vector3 startPosition;

    public float maxLenght = 50;
    public float scale = 100;

    void Awake ()
    {
        sprite = GetComponent<UIWidget>();
        startPosition = transform.localPosition;
    }

    protected override void UpdateEvery() 
    { 
        float deltaRatio = Mathf.Clamp( StateManager.ActiveStateManager.DeltaSpeed / scale,-1,1);
		if (Level.ActiveLevel.ActiveAircraft.damageManager.speedSensor.isCurrentyDamaged)
			deltaRatio = 0;
		
        sprite.height = (int)(maxLenght * Mathf.Abs(deltaRatio));

        if (deltaRatio > 0)
            sprite.transform.localPosition = startPosition;
        else
            sprite.transform.localPosition = startPosition - Vector3.down * (maxLenght * deltaRatio);
    }
}
