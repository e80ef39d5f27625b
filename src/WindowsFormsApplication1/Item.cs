namespace WindowsFormsApplication1
{
    /// <summary>
    /// An entry of the standard and formula lists: id goes to the model, Name is shown.
    /// </summary>
    public class Item
    {
        public byte id;
        public string Name { get; set; }
    }
}
