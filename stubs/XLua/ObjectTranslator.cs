// Stand-in for xLua (Tencent's Lua binding): ObjectTranslator moves C# values on and off a state's
// value stack (see LuaDLL.cs); ObjectTranslatorPool gives each state its translator.
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua.LuaDLL;

namespace XLua
{
    public class ObjectTranslator
    {
        public void Push(IntPtr L, object o)
        {
            Lua.Push(L, o);
        }

        public void PushUnityEngineVector3(IntPtr L, Vector3 v)
        {
            Lua.Push(L, v);
        }

        public void PushUnityEngineQuaternion(IntPtr L, Quaternion q)
        {
            Lua.Push(L, q);
        }

        public object FastGetCSObj(IntPtr L, int index)
        {
            return Lua.Get(L, index);
        }

        // The value at index as type: numbers convert to numeric and enum types; what does not fit is null.
        public object GetObject(IntPtr L, int index, Type type)
        {
            object value = Lua.Get(L, index);
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum && (value is double || value is long)) return Enum.ToObject(type, Convert.ToInt64(value));
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(value, type);
            return null;
        }

        public bool Assignable<T>(IntPtr L, int index)
        {
            object value = Lua.Get(L, index);
            if (value == null) return !typeof(T).IsValueType;
            return value is T || (typeof(T).IsEnum && (value is double || value is long));
        }

        public void Get<T>(IntPtr L, int index, out T v)
        {
            object value = GetObject(L, index, typeof(T));
            v = value == null ? default(T) : (T)value;
        }

        public T GetDelegate<T>(IntPtr L, int index) where T : class
        {
            return Lua.Get(L, index) as T;
        }

        // The values from index to the top, as a params array.
        public T[] GetParams<T>(IntPtr L, int index)
        {
            T[] result = new T[Math.Max(0, Lua.lua_gettop(L) - index + 1)];
            for (int i = 0; i < result.Length; i++)
                Get(L, index + i, out result[i]);
            return result;
        }
    }

    public class ObjectTranslatorPool
    {
        public static ObjectTranslatorPool Instance { get; } = new ObjectTranslatorPool();

        private readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();

        public ObjectTranslator Find(IntPtr L)
        {
            if (!translators.TryGetValue(L, out ObjectTranslator translator))
                translators[L] = translator = new ObjectTranslator();
            return translator;
        }
    }
}
