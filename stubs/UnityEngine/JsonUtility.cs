// Stand-in for the Unity engine (UnityEngine): JsonUtility.FromJsonOverwrite, which fills an
// object's serialized fields (public or [SerializeField], not [NonSerialized]) from a JSON object,
// as Unity's serializer would: numbers, bools, strings, enums (by number or by name), arrays and
// List<T>, [Serializable] classes and plain structs (Color, Vector3: their fields) nested. Fields the
// JSON doesn't name keep their values; object references (assets) are not read from JSON.
// Resources.Load of a ScriptableObject type uses it to make the asset from its JSON text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new ArgumentNullException("objectToOverwrite");
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must be an object");
                Fill(objectToOverwrite, doc.RootElement);
            }
        }

        static void Fill(object target, JsonElement json)
        {
            bool plainStruct = target.GetType().IsValueType;
            for (Type t = target.GetType(); t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !plainStruct && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (typeof(Object).IsAssignableFrom(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    JsonElement value;
                    if (!json.TryGetProperty(f.Name, out value)) continue;
                    f.SetValue(target, Read(value, f.FieldType, f.GetValue(target)));
                }
            }
        }

        static object Read(JsonElement json, Type type, object current)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (json.ValueKind == JsonValueKind.Null) return type.IsValueType ? current : null;
            if (type == typeof(string)) return json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
            if (type == typeof(bool)) return json.GetBoolean();
            if (type.IsEnum)
                return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt64());
            if (type.IsPrimitive || type == typeof(decimal))
                return Convert.ChangeType(json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText(), type, inv);
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                Array array = Array.CreateInstance(element, json.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in json.EnumerateArray()) array.SetValue(Read(item, element, null), i++);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in json.EnumerateArray()) list.Add(Read(item, element, null));
                return list;
            }
            object obj = current ?? Activator.CreateInstance(type, true);
            Fill(obj, json);
            return obj;
        }
    }
}
