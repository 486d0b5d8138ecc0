// A plain stand-in for the Unity engine's UI: the Text and Image that the game's scripts set.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        /// <summary>
        /// This stub's value starts at 0 and takes any value; Unity's Image starts at 1 and clamps
        /// to 0..1.
        /// </summary>
        public float fillAmount;
    }
}
