/*
 * Serializable enum of three file modes; Open is the default value 0.
 */
using System;

[Serializable]
public enum FileType
{
    Open,
    Save,
    Folder
}
