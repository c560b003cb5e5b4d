/*
 * Feeds obstacles onto the treadmill from patterns. Awake sorts every TreadmillPattern in the
 * scene into a clear pattern, a debug list and a standard list, splitting the standard ones
 * further into easy and medium by parent name, and gives each list its own NoProbabilityDeck. Each
 * time an attach point loops, the current row's left and right types are taken from the pool and
 * attached to it, and the row index advances. After the last row, NextPattern deals a new pattern,
 * announces its directions and pushes, sets both push volumes, and raises the belt speed by a
 * small step.
 */
using UnityEngine;
using System.Collections.Generic;

public class                            TreadmillPatternRunner          : MonoBehaviour
{
    /// <summary>
    /// The belt speed starts at 6 on game start and rises by 0.005 with each new pattern up to 6.5,
    /// which it reaches after 100 patterns.
    /// </summary>
    private const float                 kMinSpeed                       = 6.0f;
    private const float                 kMaxSpeed                       = 6.5f;
    private const int                   kSpeedLevels                    = 100;
    private const float                 kSpeedStep                      = 0.005f;
    /// <summary>
    /// Before the round starts mSpeed is 0, so a push is 5; from the start onward the belt speed, 6
    /// or more, is larger.
    /// </summary>
    private const float                 kMinPushSpeed                   = 5.0f;
    /// <summary>
    /// The first 5 dealt patterns come from the easy deck and the next 5 from the medium deck; from
    /// the 11th on, every standard pattern can be dealt.
    /// </summary>
    private const int                   kEasyCount                      = 5;
    private const int                   kMedCount                       = 5;
    /// <summary>
    /// The scene groups the easy and medium patterns under objects of these names.
    /// </summary>
    private const string                kEasyGroup                      = "Easy";
    private const string                kMediumGroup                    = "Medium";
    
    private                             float mSpeed                    = 0;
    private int                         mRowIndex;
    /// <summary>
    /// Number of patterns dealt so far, which selects the easy, medium or full deck.
    /// </summary>
    private int                         mPatternCount;
    private Game                        mGame;
    private NoPool                      mActorPool;
    private NoProbabilityDeck           mDeck;
    private NoProbabilityDeck           mDeckEasy;
    private NoProbabilityDeck           mDeckMedium;
    private NoProbabilityDeck           mDebugDeck;
    private Treadmill                   mTreadmill;
    private TreadmillPattern            mCurrentPattern;
    private TreadmillPattern            mClearPattern;
    private List<TreadmillPattern>      mPatterns;
    private List<TreadmillPattern>      mPatternsDebug;
    private List<TreadmillPattern>      mPatternsEasy;
    private List<TreadmillPattern>      mPatternsMedium;
    private TreadmillPushVolume         mLeftPush;
    private TreadmillPushVolume         mRightPush;

    private void                        Awake                       ()
    {
        mTreadmill = GetComponent<Treadmill>();
        mActorPool = GetComponent<NoPool>();
        mLeftPush = transform.Find("PushLeft").GetComponent<TreadmillPushVolume>();
        mRightPush = transform.Find("PushRight").GetComponent<TreadmillPushVolume>();
        mPatterns = new List<TreadmillPattern>();
        mPatternsDebug = new List<TreadmillPattern>();
        mPatternsEasy = new List<TreadmillPattern>();
        mPatternsMedium = new List<TreadmillPattern>();
        // FindObjectsOfType returns only active objects, so inactive patterns are never dealt.
        foreach (TreadmillPattern pattern in FindObjectsOfType<TreadmillPattern>())
        {
            switch (pattern.mType)
            {
                case TreadmillPattern.Type.kClear:
                    mClearPattern = pattern;
                    break;
                case TreadmillPattern.Type.kDebug:
                    mPatternsDebug.Add(pattern);
                    break;
                default:
                    mPatterns.Add(pattern);
                    // Every standard pattern goes into mPatterns, and also into the easy or medium
                    // list by parent name, so each one needs a parent transform.
                    if (pattern.transform.parent.name == kEasyGroup)
                    {
                        mPatternsEasy.Add(pattern);
                    }
                    else if (pattern.transform.parent.name == kMediumGroup)
                    {
                        mPatternsMedium.Add(pattern);
                    }
                    break;
            }
        }
        // Each deck is sized to its list, and the value Deal returns is used as an index into that
        // list.
        mDeck = new NoProbabilityDeck(mPatterns.Count, 1.0f);
        mDeckEasy = new NoProbabilityDeck(mPatternsEasy.Count, 1.0f);
        mDeckMedium = new NoProbabilityDeck(mPatternsMedium.Count, 1.0f);
        mDebugDeck = new NoProbabilityDeck(mPatternsDebug.Count, 1.0f);
        // The clear pattern plays first, until its rows run out.
        mCurrentPattern = mClearPattern;
        mGame = FindObjectOfType<Game>();
        mGame.HandleStart += OnGameStart;
        mTreadmill.HandleAttachPointLooped += OnAttachPointLooped;
    }
    private void                        OnGameStart                 ()
    {
        mSpeed = kMinSpeed;
        mTreadmill.FireSpeed(mSpeed);
    }
    private void                        OnAttachPointLooped         (TreadmillAttachPoint inPoint)
    {
        // Reset hides what the point carried on its last lap before the new row is attached.
        inPoint.Reset();
        // For example, with a 3-row pattern, three loops attach rows 0, 1 and 2, and the third
        // Step deals the next pattern.
        TreadmillPattern.Row row = mCurrentPattern.mRows[mRowIndex];
        Attach(inPoint, row.mLeftType, mCurrentPattern.mLeftDir, TreadmillAttachPoint.Side.kLeft);
        Attach(inPoint, row.mRightType, mCurrentPattern.mRightDir, TreadmillAttachPoint.Side.kRight);
        Step();
    }
    private void                        OnDestroy                   ()
    {
        mGame.HandleStart -= OnGameStart;
    }
    /// <summary>
    /// Takes a free copy of the type's prefab, named after the type without its k, from the pool.
    /// </summary>
    private void                        Attach                      (TreadmillAttachPoint inPoint,TreadmillPattern.ActorType inType,TreadmillPattern.Dir inDir,TreadmillAttachPoint.Side inSide)
    {
        if (inType != TreadmillPattern.ActorType.kNone)
        {
            GameObject actorGo = mActorPool.Get(inType.ToString().Substring(1));
            actorGo.SetActive(true);
            inPoint.Attach(actorGo, inDir, inSide);
        }
    }
    /// <summary>
    /// kMinPushSpeed at least, signed by the push; 0 for none.
    /// </summary>
    private float                       PushSpeed                   (TreadmillPattern.Push inPush)
    {
        if (inPush == TreadmillPattern.Push.kNone)
        {
            return 0.0f;
        }
        return Mathf.Max(kMinPushSpeed, mSpeed) * (inPush == TreadmillPattern.Push.kForward ? 1.0f : -1.0f);
    }
    private void                        NextPattern                 ()
    {
        List<TreadmillPattern> patterns = mPatterns;
        NoProbabilityDeck deck = mDeck;
        // Any debug pattern makes the runner deal only debug patterns, skipping the easy and
        // medium stages.
        if (mPatternsDebug.Count > 0)
        {
            patterns = mPatternsDebug;
            deck = mDebugDeck;
        }
        else if (mPatternCount < kEasyCount)
        {
            patterns = mPatternsEasy;
            deck = mDeckEasy;
        }
        else if (mPatternCount < kEasyCount + kMedCount)
        {
            patterns = mPatternsMedium;
            deck = mDeckMedium;
        }
        ++mPatternCount;
        mCurrentPattern = patterns[deck.Deal()];
        mRowIndex = 0;
        mTreadmill.FireLeftDir(mCurrentPattern.mLeftDir);
        mTreadmill.FireRightDir(mCurrentPattern.mRightDir);
        mTreadmill.FireLeftPush(mCurrentPattern.mLeftPush);
        mTreadmill.FireRightPush(mCurrentPattern.mRightPush);
        // Setting a volume's speed raises HandleSpeedChanged, which ActorPush relays, so a runner
        // already inside the volume feels the new push at once.
        mLeftPush.speed = PushSpeed(mCurrentPattern.mLeftPush);
        mRightPush.speed = PushSpeed(mCurrentPattern.mRightPush);
        // For example, 6.495 becomes 6.5, and the speed stays at 6.5 after that.
        mSpeed = Mathf.Min(mSpeed + kSpeedStep, kMaxSpeed);
        mTreadmill.FireSpeed(mSpeed);
    }
    private void                        Step                        ()
    {
        ++mRowIndex;
        if (mRowIndex >= mCurrentPattern.mRows.Length)
        {
            NextPattern();
        }
    }
}
