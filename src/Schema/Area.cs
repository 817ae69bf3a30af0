namespace Schema
{
    /// <summary>
    /// The area a schema runs in, handed to the runtime form of SchemaBehaviour.Execute.
    /// </summary>
    public class Area
    {
        public string Name;

        public Area(string name)
        {
            Name = name;
        }
    }
}
