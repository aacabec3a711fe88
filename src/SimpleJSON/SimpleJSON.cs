/*
 * Text layout modes and JSON node kinds; Custom is 0xFF, outside the 1 to 7 range of the others.
 */
using System;

namespace SimpleJSON
{
    public enum JSONTextMode
    {
        Compact,
        Indent
    }

    public enum JSONNodeType
    {
        Array = 1,
        Object = 2,
        String = 3,
        Number = 4,
        NullValue = 5,
        Boolean = 6,
        None = 7,
        Custom = 0xFF,
    }
}
