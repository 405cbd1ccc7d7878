/*
 * An empty component, added to the AI traffic prefab by Scenes.BuildGame.
 */
using UnityEngine;

public class AIContoller : MonoBehaviour
{
}
