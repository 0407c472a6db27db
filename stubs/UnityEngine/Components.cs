// Stand-in for the Unity engine's components and assets that the game uses: GUITexture, GUIText,
// TextMesh, SpriteRenderer, Sprite (a blank placeholder with a name), Collider and Camera. Nothing
// is drawn.
using System.Linq;

namespace UnityEngine
{
    public class GUITexture : Component
    {
        public Rect pixelInset;
        public Color color = Color.grey;

        // The transform's position is a fraction of the screen; the inset adds pixels to it.
        public Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public class GUIText : Component
    {
        public string text = "";
        public int fontSize;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Collider : Component
    {
    }

    public class Camera : Component
    {
        // The first camera whose object is tagged MainCamera.
        public static Camera main
        {
            get { return EngineLoop.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, new Vector3(position.x / Screen.width - 0.5f, position.y / Screen.height - 0.5f, 1f));
        }
    }
}
