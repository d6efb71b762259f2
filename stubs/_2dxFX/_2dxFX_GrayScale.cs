// Stand-in for 2DxFX's grayscale sprite effect: nothing is drawn; KeyItem switches it with `enabled`.
using UnityEngine;

public class _2dxFX_GrayScale : MonoBehaviour
{
}
