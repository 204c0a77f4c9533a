/*
 * Lets a WindowCallback that takes no arguments be used as Unity's GUI.WindowFunction; Adapt wraps
 * the callback and returns the wrapper's Invoke.
 */
namespace CompilerGenerated
{
    using System;
    using UnityEngine;

    [Serializable]
    internal sealed class WindowFunctionAdapter
    {
        private WindowCallback target;

        public WindowFunctionAdapter(WindowCallback from)
        {
            this.target = from;
        }

        public void Invoke(int id)
        {
            // The window id is ignored, so the callback never learns which window it is drawing.
            this.target();
        }

        public static GUI.WindowFunction Adapt(WindowCallback from)
        {
            return new GUI.WindowFunction(new WindowFunctionAdapter(from).Invoke);
        }
    }
}
