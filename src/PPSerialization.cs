/*
 * Stores objects in PlayerPrefs as Base64 text of BinaryFormatter output, and reads them back
 * through a binder that limits which types may be rebuilt. Save and Load form the pair. intLoad
 * and floatLoad wrap them, so the first read of a missing key writes 0 and returns it.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


public class PPSerialization {


    public static BinaryFormatter binaryFormatter = new BinaryFormatter { Binder = new SaveDataBinder() };

    public static void Save(string saveTag, object obj) {
        MemoryStream stream = new MemoryStream();
        binaryFormatter.Serialize(stream, obj);
        string data = Convert.ToBase64String(stream.ToArray());
        PlayerPrefs.SetString(saveTag, data);
    }

    public static object Load(string saveTag) {
        string data = PlayerPrefs.GetString(saveTag);
        // GetString returns an empty string for a missing key, so an absent entry and an empty
        // entry both give null.
        if (data == string.Empty) return null;
        MemoryStream stream = new MemoryStream(Convert.FromBase64String(data));
        return binaryFormatter.Deserialize(stream);
    }

    public static int intLoad(string t)
    {
        int a = 0;
        if (PlayerPrefs.HasKey(t))
        {
            // Unboxing needs the exact saved type: if the key was saved as a float, this cast
            // throws InvalidCastException.
            a = (int)PPSerialization.Load(t);
        }
        else
        {
            PPSerialization.Save(t, a);
        }
        return a;
    }

    public static float floatLoad(string t)
    {
        float a = 0;
        if (PlayerPrefs.HasKey(t))
        {
            a = (float)PPSerialization.Load(t);
        }
        else
        {
            PPSerialization.Save(t, a);
        }
        return a;
    }

    // Only plain values, generic collections of them and the game's own types may be read back.
    class SaveDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Tries the assembly-qualified name first, then the bare name. A type that cannot be
            // resolved or is not allowed throws, and the whole Load fails.
            Type type = Type.GetType(typeName + ", " + assemblyName) ?? Type.GetType(typeName);
            if (type != null && IsAllowed(type)) return type;
            throw new SerializationException("Type not allowed in save data: " + typeName);
        }

        static bool IsAllowed(Type type)
        {
            // Arrays and generic collections are checked through their element or argument types:
            // bool[] and List<string> pass, while a non-generic Hashtable fails.
            if (type.IsArray) return IsAllowed(type.GetElementType());
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)) return true;
            if (type.Assembly == typeof(PPSerialization).Assembly) return true;
            if (type.IsGenericType && type.Namespace == "System.Collections.Generic")
            {
                foreach (Type argument in type.GetGenericArguments())
                    if (!IsAllowed(argument)) return false;
                return true;
            }
            return false;
        }
    }
}
