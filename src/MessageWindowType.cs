/*
 * Serializable enum of two message window kinds; Error is the default value 0.
 */
using System;

[Serializable]
public enum MessageWindowType
{
    Error,
    Confirm
}
