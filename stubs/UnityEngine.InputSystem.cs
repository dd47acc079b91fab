// Stand-in for Unity's Input System: only the members that the game's scripts call.
namespace UnityEngine.InputSystem
{
    public class Keyboard
    {
        /// <summary>
        /// Never set here, so null; Unity's is the keyboard in use.
        /// </summary>
        public static Keyboard current;
    }
}
