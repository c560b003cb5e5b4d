using UnityEngine;
using System.Collections.Generic;

internal class Card {
    public int mId;
    public float mProbability;

    public Card(int inId, float inProbability) {
        mId = inId;
        mProbability = inProbability;
    }
}

public class NoProbabilityDeck {
    private List<Card> mActiveCards;
    private List<Card> mInactiveCards;

    public NoProbabilityDeck(int inCount, float inProbability) {
        mActiveCards = new List<Card>();
        mInactiveCards = new List<Card>();

        // The inactive list holds each card once; Shuffle deals them into the active list.
        AddCards(inCount, inProbability);

        Shuffle();
    }

    public void AddCard(float inProbability) {
        // The id is the card's position in the inactive list, so SetProbability by id finds the
        // same card only while that list stays unchanged.
        mInactiveCards.Add(new Card(mInactiveCards.Count, inProbability));
    }

    public void AddCards(int inCount, float inProbability) {
        for(int i = 0; i < inCount; ++i) {
            AddCard(inProbability);
        }
    }

    public void SetProbability(int inCardId, float inProbability) {
        mInactiveCards[inCardId].mProbability = inProbability;
    }

    /// <summary>
    /// Rebuilds the active list with each card p*100 times, so p 0.3 gives 30 copies and p 0 none.
    /// </summary>
    public void Shuffle() {
        mActiveCards.Clear();

        for(int j = 0; j < mInactiveCards.Count; ++j) {
            for(int i = 0; i < mInactiveCards[j].mProbability * 100; ++i) {
                mActiveCards.Add(mInactiveCards[j]);
            }
        }
    }

    /// <summary>
    /// Deals the id of a card from the active list at random, so more likely cards come up more.
    /// </summary>
    public int Deal() {
        return mActiveCards[Random.Range(0, mActiveCards.Count)].mId;
    }
}
