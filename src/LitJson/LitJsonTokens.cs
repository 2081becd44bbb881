/*
 * Lists the tokens reported while reading JSON, the internal grammar symbols used by the parser,
 * and the writer's nesting contexts. ParserToken values start at 65536, just above the highest
 * UTF-16 character code (65535), so a character and a parser symbol can share one int without
 * colliding.
 */
namespace LitJson
{
    public enum JsonToken
    {
        None = 0,
        ObjectStart = 1,
        PropertyName = 2,
        ObjectEnd = 3,
        ArrayStart = 4,
        ArrayEnd = 5,
        Int = 6,
        Long = 7,
        Double = 8,
        String = 9,
        Boolean = 10,
        Null = 11,
    }

    /// <summary>
    /// Object, Pair, Array and Value with their Prime and Rest forms look like grammar
    /// nonterminals; Epsilon is the empty production.
    /// </summary>
    internal enum ParserToken
    {
        None = 65536,
        Number = 65537,
        True = 65538,
        False = 65539,
        Null = 65540,
        CharSeq = 65541,
        Char = 65542,
        Text = 65543,
        Object = 65544,
        ObjectPrime = 65545,
        Pair = 65546,
        PairRest = 65547,
        Array = 65548,
        ArrayPrime = 65549,
        Value = 65550,
        ValueRest = 65551,
        String = 65552,
        End = 65553,
        Epsilon = 65554,
    }

    /// <summary>
    /// Records whether the writer is inside an array or an object and whether a property name or a
    /// value is expected next.
    /// </summary>
    internal enum Condition
    {
        InArray = 0,
        InObject = 1,
        NotAProperty = 2,
        Property = 3,
        Value = 4,
    }
}
