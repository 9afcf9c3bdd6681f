// Stand-in for Stan's Assets' SA.Common.Pattern.Singleton: one instance of T, made on first use.
using System;
using System.Collections.Generic;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> where T : Singleton<T>, new()
    {
        public static T Instance
        {
            get
            {
                object instance;
                if (!SingletonInstances.all.TryGetValue(typeof(T), out instance))
                {
                    instance = new T();
                    SingletonInstances.all.Add(typeof(T), instance);
                }
                return (T)instance;
            }
        }
    }

    /// <summary>The instances, kept outside the generic class so one field holds them all.</summary>
    static class SingletonInstances
    {
        internal static Dictionary<Type, object> all = new Dictionary<Type, object>();
    }
}
