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

        int i = 0;
        for(int j = 0; j < inCount; ++j) {
            // i is never reset and the bound includes the growing count, so only card 0 is added,
            // p*100 times. For example, p 0.3 gives 30 copies of id 0.
            for(; i < Mathf.Max(inProbability * 100.0f, mActiveCards.Count); ++i) {
                mActiveCards.Add(new Card(j, inProbability));
                mInactiveCards.Clear();
            }
        }

        // The inactive list ends up holding the same Card objects as the active list.
        mInactiveCards.AddRange(mActiveCards);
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

    public void Shuffle() {
        int i = 0;

        for(int j = 0; j < mInactiveCards.Count; ++j) {
            for(; i < Mathf.Max(mInactiveCards[j].mProbability * 100, mActiveCards.Count); ++i) {
                mActiveCards.Add(mInactiveCards[j]);
                mInactiveCards.Clear();
            }
        }

        mInactiveCards.AddRange(mActiveCards);
    }
}
