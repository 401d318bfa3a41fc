using UnityEngine;






[System.Serializable]
public partial class FadeInOut : MonoBehaviour {


    /// <summary>
    /// The field is static, so every FadeInOut instance shares one fade direction.
    /// </summary>
    [System.NonSerialized]
    public static int fadeDir = -1 ; // direction to fade: in = -1 or out = 1

    /// <summary>
    /// Alpha per second: at 0.5 a full fade from 0 to 1 takes two seconds.
    /// </summary>
    public float fadeSpeed = 0.5f;          // Speed that the screen fades to and from black.

    public int fadeStatus;

    public Texture2D fadeOutTexture;

    public int drawDepth = -1000;

    private float alpha = 1.0f;
    
    public void OnGUI(){

        if (fadeDir != 0) {

            // フェード中

            alpha += fadeDir * fadeSpeed * Time.deltaTime;  

            // The clamp keeps alpha in 0..1, so the end checks below reach exactly 0 or 1.
            alpha = Mathf.Clamp01(alpha);   

             

            if(fadeDir == 1) {

                if(alpha >= 1) {

                    // フェードオン1

                        fadeDir = 0;

                }

            }

            else {

                // Reaching 0 stops the fade; after that the idle branch skips drawing entirely.
                if(alpha <= 0) {

                    // フェードイン0

                    fadeDir = 0 ;

                }

            } 

        }

        else {

            // 非フェード中

            if (alpha <= 0) {

                return ;

            }

        }

        

        // Set color of our GUI (in this case our texture). All color values remain the same & the Alpha is set to the alpha variable

      GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);     // Set the alpha of the GUI.

        // With GUI.depth, lower values draw on top, so -1000 keeps the overlay above other GUI.
        GUI.depth = drawDepth;                  // Make the black texture render on top (drawn last).

        GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeOutTexture); // Draw the texture to fit the entire screen area.

    



    }

    public static void fadeIn(){

        fadeDir = -1;//フェードイン始動

    }

    

    

    public static void fadeOut(){

        fadeDir = 1;//フェードアウト始動

    }

    

    public static bool isFade(){

        if(fadeDir == 0){

            return false;

        }else{

            return true;

        }

    }

    

    public  void Start (){

        // Starting transparent with no fade means nothing is drawn until fadeOut is called.
        alpha = 0;//透過させる

        fadeDir = 0 ;

    }


    public void Main() { }


}
