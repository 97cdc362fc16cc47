using garnotix.units;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace garnotix.units
{
    public class PublicUnits
    {
        public static void setDepth(GameObject obj, int value)
        {
            if (obj.GetComponent<Renderer>() != null && obj.GetComponent<Renderer>().sharedMaterial != null)
            {
                obj.GetComponent<Renderer>().sharedMaterial.renderQueue = value;
            }
        }

        public static void setFront(GameObject front, GameObject back)
        {
            if (front.GetComponent<Renderer>() != null && front.GetComponent<Renderer>().sharedMaterial != null && back.GetComponent<Renderer>() != null && back.GetComponent<Renderer>().sharedMaterial != null)
            {
                int renderQueue = front.GetComponent<Renderer>().sharedMaterial.renderQueue;
                int renderQueue2 = back.GetComponent<Renderer>().sharedMaterial.renderQueue;
                if (renderQueue <= renderQueue2)
                {
                    front.GetComponent<Renderer>().sharedMaterial.renderQueue = renderQueue2 + 1;
                }
            }
        }

        public static void sortList<T>(List<T> list, params string[] fields)
        {
            if (fields.Length >= 1)
            {
                list.Sort(delegate(T t1, T t2)
                {
                    Type typeFromHandle = typeof(T);
                    bool flag = true;
                    int num = 0;
                    for (int i = 0; i < fields.Length; i++)
                    {
                        string[] array = fields[i].Split(new char[]
                        {
                            ':'
                        });
                        FieldInfo field = typeFromHandle.GetField(array[0]);
                        if (field != null)
                        {
                            if (field.GetValue(t1) is int)
                            {
                                int num2 = Convert.ToInt32(field.GetValue(t1));
                                int num3 = Convert.ToInt32(field.GetValue(t2));
                                if (num2 > num3)
                                {
                                    num = 1;
                                }
                                else if (num2 < num3)
                                {
                                    num = -1;
                                }
                                else
                                {
                                    num = 0;
                                }
                            }
                            else
                            {
                                num = Convert.ToString(field.GetValue(t1)).CompareTo(Convert.ToString(field.GetValue(t2)));
                            }
                        }
                        else
                        {
                            PropertyInfo property = typeFromHandle.GetProperty(array[0]);
                            if (property.CanRead)
                            {
                                num = Convert.ToString(property.GetValue(t1, null)).CompareTo(Convert.ToString(property.GetValue(t2, null)));
                            }
                        }
                        flag = true;
                        if (array.Length > 1)
                        {
                            flag = (array[1] == "a");
                        }
                        if (num != 0)
                        {
                            break;
                        }
                    }
                    return (!flag) ? (-1 * num) : num;
                });
            }
        }

        public string devId()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        public string os()
        {
            return SystemInfo.operatingSystem;
        }
    }
}
