/*
 * Loads a named JSON table from JsonMgr into an int-keyed dictionary of templates, one per
 * top-level key, and offers lookups on it. Each T gets one shared instance through Dic. Load has
 * to run before anything else: it records the name for Reload, builds each entry through
 * Json2Template and the template's Analysic, deletes the JSON from JsonMgr, and registers Reload
 * and GetData with TemplateBase under that name.
 */
using UnityEngine;
using SimpleJson;
using System.Collections.Generic;
using System;
using System.Reflection;

namespace FrameWork
{
    public class TemplateMgr<T, Template> where T:new()
        where Template : class, ITemplate, new()
    {
        /// <summary>
        /// One instance of T for each closed generic type, created during the type's static
        /// initialization and shared by every caller.
        /// </summary>
        private static readonly T m_instance = new T(); 
        public static T Dic{ get { return m_instance; } }
	    protected Dictionary<int,Template> m_templates=new Dictionary<int,Template>();

        protected string mPathName;

        /// <summary>
        /// Load deletes the entry from JsonMgr after reading it, so a reload needs that JSON put
        /// back into JsonMgr first.
        /// </summary>
        public virtual void Reload()
        {
            Load(mPathName);
        }
        protected void Load(string name)
        {
            // Calling Reload before any Load reaches this check with a null name and throws.
            if (string.IsNullOrEmpty(name))
            {
                throw new Exception("The Json file is null");
            }
            mPathName = name;

            JsonObject jd = JsonMgr.Instance().Get(name);
            if (jd == null)
            {
                Debuger.LogError("@ERROR:Could Not Find Json in JsonMgr" + name);
                Debug.Log("@ERROR: Could Not Find Json in JsonMgr" + name);
                return;
            }

            // Existing entries are not cleared first, so ids missing from a reloaded file keep
            // their old templates; every key must parse as an int or Convert.ToInt32 throws.
            foreach (string key in jd.Keys)
            {
                JsonObject sk = (JsonObject)jd[key.ToString()];
                if (sk != null)
                {
                    Template t = Json2Template(Convert.ToInt32(key), sk);
                    if (t != null)
                    {
                        m_templates[Convert.ToInt32(key)] = t;
                    }
                }
            }
            JsonMgr.Instance().Delete(name);
            // TemplateBase keeps the first non-null registration per name, so later loads leave
            // the original delegates in place.
            TemplateBase.Register(name, Reload);
            TemplateBase.Register(name, GetData);
        }

        /// <summary>
        /// Adds or replaces: a second call with the same id overwrites the earlier template, and a
        /// null from Json2Template leaves the dictionary unchanged.
        /// </summary>
        public void AddIntoDic(int tempalteId, JsonObject templateJson)
        {
            Template template = Json2Template(tempalteId, templateJson);
            if(template != null)
            {
                if(m_templates.ContainsKey(tempalteId))
                {
                    m_templates[tempalteId] = template;
                }
                else
                {
                    m_templates.Add(tempalteId, template);
                }
            }
        }

        protected virtual Template Json2Template(int templateId,JsonObject templateJson)
        {
		    Template instance = new Template();
		    instance.Analysic(templateId,templateJson);
		    return instance;
        }

        public bool CheckID(int templateId)
        {
            return m_templates.ContainsKey(templateId);
        }
        public bool CheckAndGet(int templateId, out Template t)
        {
            if (m_templates.ContainsKey(templateId))
            {
                t = m_templates[templateId];
                return true;
            }
            t = null;
            return false;
        }

        public List<Template> GetTotalDic
        {
            get
            {
                // Builds a fresh list on each call, so adding to or removing from it does not
                // change the dictionary.
                List<Template> values = new List<Template>(m_templates.Values);
                return values;
            }
        }
        public int Count
        {
            get
            {
                return m_templates.Count;
            }
        }
        public Template this[int id]
        {
            get
            {
                if (m_templates.ContainsKey(id))
                {
                    return m_templates[id];
                }
                return null;
            }
        }
        /// <summary>
        /// Lists the template's properties through reflection as a newline, the name, a space and
        /// the value, so a property Id holding 3 adds "\nId 3"; an unknown id gives an empty
        /// string.
        /// </summary>
        public string GetData(int id)
        {
            if (m_templates.ContainsKey(id))
            {
                Template t = m_templates[id];
                Type type = t.GetType();
                BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty;
                PropertyInfo[] properties = type.GetProperties(bindingFlags);
                string value = string.Empty;
                foreach (PropertyInfo propertyInfo in properties)
                {
                    value += "\n" + propertyInfo.Name + " " + propertyInfo.GetValue(t, null);
                }
                return value;
            }
            return string.Empty;
        }
        /// <summary>
        /// Uses defaultValue as a fallback id: this[7, 1] returns template 7, else template 1, else
        /// null.
        /// </summary>
        public Template this[int id, int defaultValue]
        {
            get
            {
                if (m_templates.ContainsKey(id))
                {
                    return m_templates[id];
                }
                if(m_templates.ContainsKey(defaultValue))
                {
                    return m_templates[defaultValue];
                }
                return null;
            }
        }
    }
}
