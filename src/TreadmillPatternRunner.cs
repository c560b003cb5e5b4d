using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Deals patterns from probability decks and lays out one row each time an attach point loops.
/// </summary>
public class                            TreadmillPatternRunner          : MonoBehaviour
{
    /// <summary>
    /// The speed range is 6.0 to 6.5; 100 levels of 0.005 make 0.5, so both ends meet exactly.
    /// </summary>
    private const float                 kMinSpeed                       = 6.0f;
    private const float                 kMaxSpeed                       = 6.5f;
    private const int                   kSpeedLevels                    = 100;
    private const float                 kSpeedStep                      = 0.005f;
    /// <summary>
    /// Push volumes use at least 5.0, which is below the minimum treadmill speed.
    /// </summary>
    private const float                 kMinPushSpeed                   = 5.0f;
    /// <summary>
    /// Easy patterns are used first for 5 picks, then medium for 5, then the full deck.
    /// </summary>
    private const int                   kEasyCount                      = 5;
    private const int                   kMedCount                       = 5;
    
    /// <summary>
    /// Speed is 0 until the game starts.
    /// </summary>
    private                             float mSpeed                    = 0;
    private int                         mRowIndex;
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
    }
    private void                        OnGameStart                 ()
    {
    }
    private void                        OnAttachPointLooped         (TreadmillAttachPoint inPoint)
    {
    }
    /// <summary>
    /// Picks a pattern and resets mRowIndex, so rows are read from the start.
    /// </summary>
    private void                        NextPattern                 ()
    {
    }
    /// <summary>
    /// One step per looped point: it consumes a row and advances mRowIndex.
    /// </summary>
    private void                        Step                        ()
    {
    }
}
