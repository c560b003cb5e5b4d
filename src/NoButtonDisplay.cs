/*
 * An empty component that only adds an entry to the Gui menu.
 */
using UnityEngine;

[AddComponentMenu ( "Prisavio/Gui/NoButtonDisplay" ) ]
public class NoButtonDisplay : MonoBehaviour 
{
}
