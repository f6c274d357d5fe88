namespace Brabevex.Primitive.Parser
{
    /// <summary>
    /// Marks a type whose values are described by a complement that the parser reads.
    /// </summary>
    public interface IBrabevexSintaticProvider
    {
    }
}
