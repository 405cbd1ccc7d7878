/*
 * An empty component; Scenes.Car adds one to each car prefab.
 */
using UnityEngine;

public class CarVisuals : MonoBehaviour
{
}
