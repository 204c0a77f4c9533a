/*
 * Declares WindowCallback, a serializable delegate that takes no arguments and returns nothing.
 */
namespace CompilerGenerated
{
    using System;

    [Serializable]
    public delegate void WindowCallback();
}
