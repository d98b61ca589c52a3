/*
 * Draws a centred OK box during an OnGUI pass: Show stores the text in shared static state, opens
 * window 0, and messageBoxFunc draws that text and the button.
 */
using UnityEngine;

public class MessageBox {
    public static int width = 300;
    public static int height = 150;
    
    private static bool result;
    private static string text;
    
    private static void messageBoxFunc( int id) {
      GUI.Label(new Rect(10, 20, width - 20, height - 70), text);
      result = GUI.Button(new Rect((width - 100) / 2, height - 45, 100, 30), "OK");
    }
    
    public static bool Show(string label) {
      text = label;
      // Centres a width by height window on the screen, using window id 0.
      GUI.Window(0, new Rect((Screen.width - width) / 2 ,(Screen.height - height) / 2,width, height), messageBoxFunc, string.Empty);
      // Returns the value messageBoxFunc last stored, which is true only for the pass in which OK
      // was clicked.
      return result;
    }
}
