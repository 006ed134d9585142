// Stand-in for the Standard Assets camera blur (UnityStandardAssets.ImageEffects): a Behaviour that can be
// enabled or disabled; the blur itself is the renderer's work and is not drawn here.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class BlurOptimized : MonoBehaviour
	{
	}
}
