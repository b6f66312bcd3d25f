namespace ecmAPP
{
  /// <summary>An ID and its name, as the drop-down lists hold them.</summary>
  public class ecmReference
  {
    public ecmReference(int id, string name)
    {
      ID = id;
      Name = name;
    }

    public int ID { get; private set; }

    public string Name { get; private set; }

    public override string ToString()
    {
      return Name;
    }
  }
}
