// Stand-in for Unity's UI and scene management, not Unity's code: the members the game's scripts
// call. Graphics are plain: what they show goes to the host's screen text.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1;

        internal override string Shows => $" | Image {sprite?.name} alpha {Engine.F(color.a)} fill {Engine.F(fillAmount)}";
    }

    public class Text : Behaviour
    {
        public string text = "";

        internal override string Shows => $" | Text \"{text}\"";
    }

    public class RawImage : Behaviour
    {
        public Rect uvRect;

        internal override string Shows => $" | RawImage x {Engine.F(uvRect.x)}";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The scene loads at the end of this frame.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.next = sceneBuildIndex;
            return new AsyncOperation();
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
    }
}
