/*
 * Static helpers for render order and list sorting, plus instance wrappers for device information.
 * setDepth and setFront change the renderQueue of a renderer's shared material, and sortList sorts
 * a list in place by a chain of field or property names read through reflection.
 */
using garnotix.units;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace garnotix.units
{
    public class PublicUnits
    {
        /// <summary>
        /// sharedMaterial is the material asset itself, so every renderer using that material
        /// changes draw order too; objects without a renderer or material are left alone.
        /// </summary>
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
                int frontQueue = front.GetComponent<Renderer>().sharedMaterial.renderQueue;
                int backQueue = back.GetComponent<Renderer>().sharedMaterial.renderQueue;
                // Front is raised only when it does not already draw after back: queues 3000 and
                // 3000 make front 3001, while 3005 and 3000 leave it unchanged.
                if (frontQueue <= backQueue)
                {
                    front.GetComponent<Renderer>().sharedMaterial.renderQueue = backQueue + 1;
                }
            }
        }

        /// <summary>
        /// Each entry is a member name optionally followed by :a for ascending or any other suffix
        /// for descending, e.g. sortList(list, "score:d", "name"). Names are tried in order and the
        /// first that differs decides; every name must be a public field or readable property of T.
        /// With no names the list is left untouched.
        /// </summary>
        public static void sortList<T>(List<T> list, params string[] fields)
        {
            if (fields.Length >= 1)
            {
                list.Sort(delegate(T t1, T t2)
                {
                    Type type = typeof(T);
                    bool ascending = true;
                    int result = 0;
                    for (int i = 0; i < fields.Length; i++)
                    {
                        string[] parts = fields[i].Split(new char[]
                        {
                            ':'
                        });
                        FieldInfo field = type.GetField(parts[0]);
                        if (field != null)
                        {
                            // Values are compared numerically only when t1's value is a boxed int;
                            // everything else is compared as text, so "10" sorts before "9".
                            if (field.GetValue(t1) is int)
                            {
                                int value1 = Convert.ToInt32(field.GetValue(t1));
                                int value2 = Convert.ToInt32(field.GetValue(t2));
                                if (value1 > value2)
                                {
                                    result = 1;
                                }
                                else if (value1 < value2)
                                {
                                    result = -1;
                                }
                                else
                                {
                                    result = 0;
                                }
                            }
                            else
                            {
                                result = Convert.ToString(field.GetValue(t1)).CompareTo(Convert.ToString(field.GetValue(t2)));
                            }
                        }
                        else
                        {
                            PropertyInfo property = type.GetProperty(parts[0]);
                            if (property.CanRead)
                            {
                                result = Convert.ToString(property.GetValue(t1, null)).CompareTo(Convert.ToString(property.GetValue(t2, null)));
                            }
                        }
                        ascending = true;
                        if (parts.Length > 1)
                        {
                            // The direction comes from the member that decided the comparison:
                            // with score:d, scores 5 and 3 give result 1, flipped to -1, so the
                            // higher score comes first.
                            ascending = (parts[1] == "a");
                        }
                        if (result != 0)
                        {
                            break;
                        }
                    }
                    return (!ascending) ? (-1 * result) : result;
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
