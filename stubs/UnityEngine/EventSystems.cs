// Stand-in for UnityEngine.EventSystems and UnityEngine.SceneManagement: the drag interfaces and
// pointer data the card scripts implement, and scene loading by build index (done by Engine at the
// end of the frame).
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta { get; set; }
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.RequestScene(sceneBuildIndex);
            return new AsyncOperation();
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.SceneName };
    }
}
