// Stand-in for the Adman SDK types that src/Adman/AdmanSdk.cs names but does not hold. Nothing
// in src/ makes or reads them, so they are empty.
namespace Adman
{
    public class AdmanId { }
    public class UserId { }
    public class AdmanData { }
}
