/*
 * Serializable enum of four menu levels, numbered 0 (Letters) to 3 (Song).
 */
using System;

[Serializable]
public enum MenuLevels
{
    Letters,
    Artist,
    Album,
    Song
}
