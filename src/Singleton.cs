/*
 * Lazily created shared instance. The getter's Activator.CreateInstance runs the constructor, and
 * the constructor stores the new object in s_instance.
 */
using System;

public class Singleton<T> where T : class, new()
{
    protected static T s_instance;

    public static T instance
    {
        get
        {
            if (Singleton<T>.s_instance == null)
            {
                Activator.CreateInstance<T>();
            }
            return Singleton<T>.s_instance;
        }
    }

    protected Singleton()
    {
        Singleton<T>.s_instance = this as T;
    }
}
