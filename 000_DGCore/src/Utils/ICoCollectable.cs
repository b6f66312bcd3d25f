namespace DG.Utils
{
    /// <summary>Marks an object that the suite's collections may hold.</summary>
    public interface ICoCollectable
    {
    }
}
