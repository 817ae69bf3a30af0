using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using MiniJSON;

/// <summary>
/// Writes and reads the save list (iCloudData) as a JSON object of the values iCloudData's
/// ISerializable members give and take: its four lists of strings by their keys.
/// </summary>
public class iCloudSerializer {

    public void SerializeObject(string path, iCloudData data) {
        SerializationInfo info = new SerializationInfo(typeof(iCloudData), new FormatterConverter());
        data.GetObjectData(info, new StreamingContext(StreamingContextStates.File));

        Dictionary<string, object> values = new Dictionary<string, object>();
        foreach (SerializationEntry entry in info) {
            values[entry.Name] = entry.Value;
        }

        string folder = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(folder)) {
            Directory.CreateDirectory(folder);
        }
        File.WriteAllText(path, Json.Serialize(values));
    }

    /// <summary>
    /// The list in the file, or null when the file is missing or isn't a JSON object.
    /// </summary>
    public iCloudData DeSerializeObject(string path) {
        if (!File.Exists(path)) {
            return null;
        }

        Dictionary<string, object> values = Json.Deserialize(File.ReadAllText(path)) as Dictionary<string, object>;
        if (values == null) {
            return null;
        }

        SerializationInfo info = new SerializationInfo(typeof(iCloudData), new FormatterConverter());
        foreach (KeyValuePair<string, object> value in values) {
            List<object> items = value.Value as List<object>;
            List<string> strings = null;
            if (items != null) {
                strings = new List<string>();
                foreach (object item in items) {
                    strings.Add(item == null ? null : item.ToString());
                }
            }
            info.AddValue(value.Key, strings, typeof(List<string>));
        }

        return new iCloudData(info, new StreamingContext(StreamingContextStates.File));
    }
}
