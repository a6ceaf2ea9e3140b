// A plain stand-in for the Unity engine's UI (UnityEngine.UI), so the game's scripts can run outside Unity.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class RawImage : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
