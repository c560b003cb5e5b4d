/*
 * Describes one obstacle pattern in the scene: a direction and a push for each lane, a type, and
 * rows of left and right obstacle types. TreadmillPatternRunner attaches one row for each attach
 * point that loops. The kClear pattern runs first, kDebug patterns replace all others if any
 * exist, and the remaining patterns are dealt at random.
 */
using UnityEngine;
using System;

public class                            TreadmillPattern                : MonoBehaviour 
{
    public static readonly string[]     kActorTypeKeys                  = {"mTLeft","mTRight"};
    /// <summary>
    /// Every name except kNone must match a pool entry without its leading k; for example, kSaw is
    /// fetched as "Saw".
    /// </summary>
    public enum                         ActorType                       {kNone,kSaw,kBlock,kJump,kJumpNo};
    public enum                         Dir                             {kForward,kReverse};
    public enum                         Push                            {kNone,kForward,kReverse};
    public enum                         Type                            {kStandard,kClear,kDebug};

    public Dir                          mLeftDir;
    public Dir                          mRightDir;
    public Push                         mLeftPush;
    public Push                         mRightPush;
    public Type                         mType;
    public Row[]                        mRows;

    /// <summary>
    /// One GUI colour for each actor type.
    /// </summary>
    public void                         SetGuiColor                 (ActorType inType)
    {
        switch (inType)
        {
            case ActorType.kNone:       GUI.color = Color.white;    break;
            case ActorType.kSaw:        GUI.color = Color.red;      break;
            case ActorType.kBlock:      GUI.color = Color.grey;     break;
            case ActorType.kJump:       GUI.color = Color.green;    break;
            case ActorType.kJumpNo:     GUI.color = Color.yellow;   break;
        }
    }
    [Serializable]
    public class                        Row                         
    {
        public ActorType                mLeftType;
        public ActorType                mRightType;
    }
}
