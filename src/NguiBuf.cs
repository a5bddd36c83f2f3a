/*
 * Fills fields marked with NguiBufFieldAttribute from the Transform slots of a UIPart, and Reset
 * clears them again. Each marked field maps to one or more slot indices: Component fields get that
 * component, GameObject fields get the object, several indices fill an array, and any other type
 * is created with a parameterless constructor and filled recursively from the child's own UIPart.
 * NguiBuf itself is one lazily created shared object.
 */
using UnityEngine;
using System;
using System.Reflection;

public class NguiBuf
{
    private static NguiBuf mInstance;

    public static NguiBuf Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new NguiBuf();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Sets every marked instance field that GetFields returns to null.
    /// </summary>
    public void Reset(object o)
    {
        Type type = o.GetType();
        BindingFlags bindFlag = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        FieldInfo[] fieldInfos = type.GetFields(bindFlag);
        foreach (FieldInfo fieldInfo in fieldInfos)
        {
            var attr = Attribute.GetCustomAttribute(fieldInfo, typeof(NguiBufFieldAttribute));
            if (attr != null)
            {
                fieldInfo.SetValue(o, null);
            }
        }

    }

    public void DeSerilize( object o, GameObject go)
    {
        // The GameObject must carry a UIPart, because its baseTf array supplies the children by
        // index.
        UIPart uipart = go.GetComponent<UIPart>();

        Type type = o.GetType();
        BindingFlags bindFlag = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        FieldInfo[] fieldInfos = type.GetFields(bindFlag);
        // nextIndex advances only for fields whose attribute lists no index: with fields A(),
        // B(5), C() in the order GetFields returns them, A takes slot 0, B slot 5 and C slot 1.
        int nextIndex = 0;  //不写序号的字段按声明顺序取 baseTf
        foreach (FieldInfo fieldInfo in fieldInfos)
        {
            var attr = Attribute.GetCustomAttribute(fieldInfo, typeof(NguiBufFieldAttribute));
            if (attr != null)
            {
                var fieldattr = attr as NguiBufFieldAttribute;

                // Two or more indices mean the field is an array, and its element type decides how
                // each slot is read.
                if (fieldattr.Index.Length > 1)
                {

                    Type subType = fieldInfo.FieldType.GetElementType();
                    Array arrayValue = Array.CreateInstance(subType, fieldattr.Index.Length);
                    for (int i = 0; i < fieldattr.Index.Length; ++i)
                    {
                        int cIndex = fieldattr.Index[i];

                        GameObject goa = uipart.Get(cIndex).gameObject;
                        if (subType.IsSubclassOf(typeof(Component)))
                        {
                            Component comp = goa.GetComponent(subType);
                            arrayValue.SetValue(comp, i);
                        }
                        else if (subType == typeof(GameObject))
                        {
                            arrayValue.SetValue(goa, i);
                        }
                        else
                        {
                            object subObject = Activator.CreateInstance(subType);
                            arrayValue.SetValue(subObject, i);
                            // The new element is filled from that child's own UIPart, so the child
                            // needs one.
                            DeSerilize(subObject, goa);
                        }
                    }
                    fieldInfo.SetValue(o, arrayValue);
                }
                else
                {
                    int curIndex = fieldattr.Index.Length > 0 ? fieldattr.Index[0] : nextIndex++;
                    // An index past the end of baseTf is skipped and the field keeps its old
                    // value; slot 4 with three transforms is one such case.
                    if (uipart.baseTf.Length < curIndex + 1)
                        continue;
                    Transform child = uipart.Get(curIndex);
                    if (child != null)
                    {
                        if (fieldInfo.FieldType.IsSubclassOf(typeof(Component)))
                        {
                            Component comp = child.GetComponent(fieldInfo.FieldType);
                            fieldInfo.SetValue(o, comp);
                        }
                        else if (fieldInfo.FieldType == typeof(GameObject))
                        {
                            fieldInfo.SetValue(o, child.gameObject);
                        }
                        else
                        {
                            // Activator.CreateInstance needs a public parameterless constructor on
                            // this field type.
                            object subObject = Activator.CreateInstance(fieldInfo.FieldType);
                            fieldInfo.SetValue(o, subObject);
                            if (child != null)
                            {
                                DeSerilize(subObject, child.gameObject);
                            }
                        }
                    }
                }
            }
        }

    }
}

/// <summary>
/// Holds a field's slot indices: [NguiBufField] with none uses automatic order, [NguiBufField(2)]
/// picks slot 2, and [NguiBufField(1, 3)] fills a two-element array.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
class NguiBufFieldAttribute : Attribute
{

    private int[] mIndexs;

    public NguiBufFieldAttribute(params int[] indexs)
    {
        mIndexs = indexs;
    }

    public int[] Index
    {
        get { return mIndexs; }
    }
}
