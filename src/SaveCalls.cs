using System;

public static class SaveCalls
{
    /// <summary>
    /// Calls the action when there is one, so an event with no subscribers is safe to raise.
    /// </summary>
    public static void Call(Action action)
    {
        if (action != null)
        {
            action();
        }
    }
}
