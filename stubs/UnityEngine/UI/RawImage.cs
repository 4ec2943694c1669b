// Stand-in for UnityEngine.UI.RawImage: a component that shows a texture.
namespace UnityEngine.UI
{
    public class RawImage : Behaviour
    {
        public Texture texture;
    }
}
