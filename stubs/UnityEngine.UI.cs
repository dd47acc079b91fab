// Stand-in for Unity's UnityEngine.UI: only the members that the game's scripts call.
namespace UnityEngine.UI
{
    public class Image
    {
        public Color color;
    }
}
