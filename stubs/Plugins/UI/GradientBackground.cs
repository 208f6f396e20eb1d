// Stand-in for CALRIRO's GradientBackground, a UI effect that paints a gradient behind the UI:
// there is nothing to draw here, so SetDirty does nothing.
using UnityEngine;

namespace CALRIRO
{
    public class GradientBackground : MonoBehaviour
    {
        public Gradient Gradient = new Gradient();

        /// <summary>Asks for the gradient to be drawn again (after Gradient has changed).</summary>
        public void SetDirty() { }
    }
}
