// Stand-in for the Twitter plug-in's TwitterEventListener: a component the project only looks up.
using UnityEngine;

public class TwitterEventListener : MonoBehaviour
{
}
