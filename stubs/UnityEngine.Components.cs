// Stand-in for the Unity engine (UnityEngine): the built-in components the game's scripts touch,
// holding state only; nothing is drawn, heard or simulated.
namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 forward = new Vector3(0f, 0f, 1f);
    }

    public class Collider : Component
    {
    }

    public class Camera : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
        public Color color;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
