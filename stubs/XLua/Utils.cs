// Stand-in for xLua (Tencent's Lua binding): XLua.Utils, the registration helper of the generated
// wrappers (XLua.CSObjectWrap.*Wrap.__Register), with the value types, LuaTable and the attributes.
// What a wrapper registers for a type is kept per state, so that GetRegistered finds it again:
// push the arguments (self first for a method), call the function, read its results from the top.
using System;
using System.Collections.Generic;
using XLua.LuaDLL;

namespace XLua
{
    public enum LuaTypes
    {
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TUSERDATA = 7,
    }

    public static class Utils
    {
        // Tables of an object's metatable (methods, getters, setters) ...
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;
        // ... and of a class table (its fields; the creator is the class metatable's __call).
        public const int CLS_IDX = -4;
        public const int CLS_META_IDX = -3;

        private static readonly Dictionary<(IntPtr, Type, bool, int, string), object> registry = new Dictionary<(IntPtr, Type, bool, int, string), object>();
        private static readonly Dictionary<IntPtr, (Type type, bool isClass)> registering = new Dictionary<IntPtr, (Type, bool)>();

        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count, int setter_count, int type_id = -1)
        {
            registering[L] = (type, false);
        }

        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, lua_CSFunction csIndexer, lua_CSFunction csNewIndexer, Type base_type, lua_CSFunction arrayIndexer, lua_CSFunction arrayNewIndexer)
        {
            registering.Remove(L);
        }

        public static void BeginClassRegister(Type type, IntPtr L, lua_CSFunction creator, int class_field_count, int static_getter_count, int static_setter_count)
        {
            registering[L] = (type, true);
            RegisterFunc(L, CLS_META_IDX, "__call", creator);
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            registering.Remove(L);
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, lua_CSFunction func)
        {
            RegisterObject(L, null, idx, name, func);
        }

        public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj)
        {
            (Type type, bool isClass) = registering[L];
            registry[(L, type, isClass, idx, name)] = obj;
        }

        // What was registered under name in table idx of type's object (isClass false) or class table; null if nothing.
        public static object GetRegistered(IntPtr L, Type type, bool isClass, int idx, string name)
        {
            registry.TryGetValue((L, type, isClass, idx, name), out object obj);
            return obj;
        }
    }

    public class LuaTable
    {
        private readonly Dictionary<object, object> values = new Dictionary<object, object>();

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            values[key] = value;
        }

        // Calls action for each entry whose key and value have the asked types.
        public void ForEach<TKey, TValue>(Action<TKey, TValue> action)
        {
            foreach (KeyValuePair<object, object> pair in values)
                if (pair.Key is TKey key && pair.Value is TValue value)
                    action(key, value);
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    // Marks a class whose members Lua may call (xLua generates wrappers for it).
    public class LuaCallCSharpAttribute : Attribute
    {
    }
}
