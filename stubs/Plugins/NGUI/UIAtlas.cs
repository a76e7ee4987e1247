// Stand-in for NGUI's UIAtlas: a sprite atlas (no sprites are held).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
