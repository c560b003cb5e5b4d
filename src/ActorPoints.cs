/*
 * Answers an actor's points request with the value set on this component, so a scoring volume
 * learns what this actor is worth.
 */
using UnityEngine;

public class                            ActorPoints                     : MonoBehaviour
{
    public int                          mPoints;
    
    private void                        Awake                       ()
    {
        GetComponent<Actor>().HandlePointsRequest += OnPointsRequest;
    }
    private void                        OnPointsRequest             (ref int inPoints)
    {
        inPoints = mPoints;
    }
}
