// Stand-in for Unity's UI (UnityEngine.UI): the widgets' members the scripts call; nothing is drawn.
namespace UnityEngine.UI;

public class Text : Behaviour { public string text; public Color color = Color.white; }
public class InputField : Behaviour { public string text; }
public class Slider : Behaviour { public float value; }
public class Button : Behaviour { public bool interactable = true; }
public class Image : Behaviour { public float fillAmount = 1; }
