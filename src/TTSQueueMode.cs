/// <summary>
/// Speech queue modes, with Flush as the zero value.
/// </summary>
public enum TTSQueueMode
{
    Flush = 0,
    Add = 1,
}
