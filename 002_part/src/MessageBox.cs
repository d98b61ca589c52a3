using UnityEngine;

public class MessageBox {
    public static int width = 300;
    public static int height = 150;
    
    private static bool result;
    
    private static void messageBoxFunc( int id) {
    }
    
    public static bool Show(string label) {
      // Centres a width by height window on the screen, using window id 0.
      GUI.Window(0, new Rect((Screen.width - width) / 2 ,(Screen.height - height) / 2,width, height), messageBoxFunc, string.Empty);
      return result;
    }
}
