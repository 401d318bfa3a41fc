/*
 * Plays background music through one AudioSource taken from the same GameObject in Start, so Start
 * must run before any play call. Each play or stop call clears the fade and pause flags. PauseBgm
 * sets the pause flag, and RestartBgm resumes only when it is set. FadeOutBgm starts a one-second
 * fade that Update advances each frame, lowering volume from fVolumeBase and then stopping
 * playback.
 */
using UnityEngine;





[System.Serializable]
public partial class BgmHandler : MonoBehaviour {





    // Use this for initialization

    public void  Start (){

        audioSource=this.gameObject.GetComponent<AudioSource>();

        bFadeOut=false;

        isPause=false;

    }

    

    public void PlayFeverBgm(){

        audioSource.clip=feverBGM;

        fVolumeBase=1;

        audioSource.volume=1;

        audioSource.Play();

        bFadeOut=false;

        isPause=false;

    }

    

    

    public void PlayResultBgm(int nLevel){

        // Only level 2 picks the success clip. Every other value, including zero or negative,
        // plays the fault clip.
        if(nLevel==2){

            audioSource.clip=successBGM; //クリアを分岐

        } else {

            audioSource.clip=faultBGM;   //エラー

        }

        fVolumeBase=1;

        audioSource.volume=1;

        audioSource.Play();

        bFadeOut=false;

        isPause=false;

    }

    

    public void  StopBgm (){

        audioSource.Stop();

        bFadeOut=false;

        isPause=false; 

    }

    

    public void  PauseBgm (){

        if(audioSource.isPlaying){

            audioSource.Pause();

            isPause=true;

        }

    }

    

    public void  RestartBgm (){

        if(isPause){

            audioSource.Play();

        }

        // Cleared even when nothing was paused, so a second call does nothing.
        isPause=false;

    }

    

    public void  FadeOutBgm (){

        if(audioSource.isPlaying){

            bFadeOut=true;

            fFadeOutCounter=0 ;

        }

    }

    

    // Update is called once per frame

    public void  Update (){

        if(bFadeOut){

          fFadeOutCounter+=Time.deltaTime;

          // Example: after 0.25 seconds with a base of 1, the volume is 0.75. Once more than one
          // second has passed, playback stops instead.
          if(fFadeOutCounter>1.0f){

            bFadeOut=false;

            audioSource.Stop();

            isPause=false;

          } else {

            audioSource.volume=fVolumeBase*(1.0f-fFadeOutCounter);

          }

        }

    }

    
    public void Main() { } 


    public AudioSource audioSource ; // bgmは独自のサウンドソースに格納する
    public bool bFadeOut; //フェードアウト中 
    public float fFadeOutCounter;
    public float fVolumeBase;

    public bool isPause;

    public AudioClip feverBGM;    

    public AudioClip successBGM;

    public AudioClip faultBGM;

}
