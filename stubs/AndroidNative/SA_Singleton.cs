// Stand-in for the Android Native plug-in: the lazily created singletons its managers are reached through.
using System;
using System.Collections.Generic;

public class SA_Singleton<T> where T : class, new()
{
    public static T instance
    {
        get
        {
            object found;
            if (!SA_SingletonInstances.s_instances.TryGetValue(typeof(T), out found))
            {
                found = new T();
                SA_SingletonInstances.s_instances[typeof(T)] = found;
            }
            return (T)found;
        }
    }
}

// The instances live here, in a class that is not generic, so resetting the statics forgets them all.
public static class SA_SingletonInstances
{
    internal static Dictionary<Type, object> s_instances = new Dictionary<Type, object>();
}
