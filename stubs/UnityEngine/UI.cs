// Stand-in for Unity's UI module: only what src/ calls.
namespace UnityEngine.UI;

public class Button : Component { }
public class Text : Component { public string text; }
public class RawImage : Component { public Texture texture; }
