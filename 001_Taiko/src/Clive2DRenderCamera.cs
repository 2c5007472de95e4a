using UnityEngine;

/// <summary>
/// A camera that renders one Live2D model into a render texture; Clive2DCamera switches it on
/// while its model takes part in texture rendering.
/// </summary>
public class Clive2DRenderCamera : MonoBehaviour
{
}
