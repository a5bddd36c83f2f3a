/*
 * Holds one instance of T per type, created through the nested class's static field
 * initialization.
 */
using System.Reflection.Emit;

public class Singleton<T>
        where T : new()
{



    public static T Instance()
    {

        return SingletonCreator.instance;
    }
    class SingletonCreator
    {
        internal static readonly T instance=new T();
    }
}
