/*
 * Spawns a splash prefab on chosen frames of chosen sprite animations while a player or guard is
 * on water. Each frame the current animation is checked against allowedAnimationsNames, and a
 * listed frame number triggers one splash placed at an offset that depends on the character's
 * facing.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaterSplash : MonoBehaviour {

    public GameObject waterSplashPrefab;
    PackedSprite spriteReference;

    public List<string> allowedAnimationsNames;
    /// <summary>
    /// Frame indices within an allowed animation that each spawn a splash.
    /// </summary>
    public List<int> framesToTrigger;
    int lastFrame;

    /// <summary>
    /// Indexed by facing: 0 down, 1 left, 2 right, 3 top.
    /// </summary>
    public List<Vector3> offset;

    public bool allowSplash;

    public UVAnimation currentAnimation;

    public string lastAnimationName;

    public KratSpriteManager.Facing facing;

    bool isDelaying;

    void Start()
    {
        spriteReference = GetComponent<PackedSprite>();

    }
    void Update()
    {

        if (isOverWater() && spriteReference.GetCurAnim() != null)
        {
            currentAnimation = spriteReference.GetCurAnim();

            // Forgets the last splash frame when the animation or frame changes, so a frame fires
            // once per visit instead of every update.
            if (lastAnimationName != currentAnimation.name || lastFrame != currentAnimation.GetCurPosition())
            {
                lastFrame = -1;
            }

            lastAnimationName = currentAnimation.name;

            SetFacing();
            allowSplash = false;
            foreach(string animationName in allowedAnimationsNames)
            {
                if(animationName == currentAnimation.name)
                {
                    allowSplash = true;                    
                }
            }
           

            if (allowSplash)
            {
                foreach(int frame in framesToTrigger)
                {
                    // lastFrame keeps a frame that stays current across several updates from
                    // spawning repeated splashes.
                    if (frame == currentAnimation.GetCurPosition() && lastFrame != frame)
                    {
                        CreateSplash(facing);
                        lastFrame = frame;
                    }
                }
            }
        }
        
    }

    void CreateSplash(KratSpriteManager.Facing facing)
    {
        if (facing == KratSpriteManager.Facing.Down)
            Instantiate(waterSplashPrefab, transform.position + offset[0], Quaternion.identity);
        else if(facing == KratSpriteManager.Facing.Left)
            Instantiate(waterSplashPrefab, transform.position + offset[1], Quaternion.identity);
        else if (facing == KratSpriteManager.Facing.Right)
            Instantiate(waterSplashPrefab, transform.position + offset[2], Quaternion.identity);
        else if (facing == KratSpriteManager.Facing.Top)
            Instantiate(waterSplashPrefab, transform.position + offset[3], Quaternion.identity);
    }

    void SetFacing()
    {
        // Guard facings are mapped onto the player's Facing enum so CreateSplash uses a single
        // offset table.
        if(tag == "Player")
        {
            facing = GetComponent<KratSpriteManager>().facing;            
        }
        else if(tag == "Guard")
        {
            Guard.Facing guardFacing = GetComponent<Guard>().facing;

            if (guardFacing == Guard.Facing.backward)
                facing = KratSpriteManager.Facing.Down;
            else if (guardFacing == Guard.Facing.forward)
                facing = KratSpriteManager.Facing.Top;
            else if (guardFacing == Guard.Facing.left)
                facing = KratSpriteManager.Facing.Left;
            else if (guardFacing == Guard.Facing.right)
                facing = KratSpriteManager.Facing.Right;

        }       
    }

    /// <summary>
    /// Any tag other than Player or Guard counts as not on water, so no splash is spawned.
    /// </summary>
    bool isOverWater()
    {
        if(tag == "Player")
        {
            return GetComponent<KratEmittedSound>().OnWater;
        }
        else if(tag == "Guard")
        {
            return GetComponent<GuardSoundManager>().OnWater;
        }

        return false;

    }


}
