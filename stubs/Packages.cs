// A stand-in for Unity's UI, TextMeshPro, Input System and scene packages, not their code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;

        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp(value, 0, 1);
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}

namespace UnityEngine.InputSystem
{
    public class InputValue(object value)
    {
        public bool isPressed => Convert.ToSingle(value) >= 0.5f;

        public T Get<T>() => (T)value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> scenes = new();

        public static void LoadScene(string sceneName)
        {
            // Removes and rebuilds at once, whereas Unity's LoadScene completes on the next frame.
            Engine.objects.ToList().ForEach(Engine.Remove);
            scenes[sceneName]();
        }
    }
}
