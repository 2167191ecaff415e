/*
 * Dispose clears the shared instance, so the next read of Singleton<T>.instance builds a fresh T.
 */
using System;

public class DisposableSingleton<T> : Singleton<T>, IDisposable where T : class, new()
{
    public void Dispose()
    {
        Singleton<T>.s_instance = null;
    }
}
