/*
 * Keyed data store shared as a Singleton: subclasses put values into a dictionary and read them
 * back, Get gives the default value for missing keys, and Refresh is left empty for subclasses to
 * fill from JSON.
 */
using System.Collections.Generic;

using SimpleJson;
using System.Reflection.Emit;


public class GameData<T, TKey, TValue> : Singleton<T>
        where T : new()
{

    protected Dictionary<TKey, TValue> data=new Dictionary<TKey, TValue>();

    public Dictionary<TKey,TValue> Data
    {
        get { return data; }
    }
    /// <summary>
    /// add or replace
    /// </summary>
    public virtual void Add(TKey key, TValue value)
    {
        data[key] = value;
    }

    /// <summary>
    /// A key that is not present is ignored instead of throwing.
    /// </summary>
    public virtual void Delete(TKey key)
    {
        if (Check(key))
        {
            data[key] = default(TValue);
            data.Remove(key);
        }
    }
    public virtual int Count
    {
        get 
        {
            if (data == null)
            {
                return 0;
            }
            return data.Count; 
        }
    }

    #region json
    public virtual void Refresh(JsonObject js)
    {
    }
    #endregion
    public virtual bool Check(TKey key)
    {
        return data.ContainsKey(key);
    }

    public virtual void DeleteAll()
    {
        data.Clear();
    }

    /// <summary>
    /// A missing key returns default(TValue), such as null or 0, which callers cannot tell apart
    /// from a stored default.
    /// </summary>
    public virtual TValue Get(TKey key)
    {
        if(Check(key))
        {
            return data[key];
        }
        return default(TValue);
    }
}
