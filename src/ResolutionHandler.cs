/*
 * Keeps every listed camera's viewport on a centred 16:9 area. It restores the saved full-screen
 * flag on wake and recomputes whenever the window size or full-screen state differs from the
 * values cached by the last resize.
 */
using UnityEngine;
using UnityEngine.U2D;

public class ResolutionHandler:MonoBehaviour
{
    [SerializeField] Camera[] cams;
    const float res=16f/9;
    int ww,hh;
    bool fs;
    void Awake()
    {
        Screen.fullScreen=PlayerPrefs.GetInt("full screen",0)==1;
    }
    void Start()
    {
        Resize();
    }
    void Update()
    {
        if(ww!=Screen.width||hh!=Screen.height||fs!=Screen.fullScreen)Resize();
    }
    void Resize()
    {
        if(Screen.fullScreen)Screen.SetResolution(Display.main.systemWidth,Display.main.systemHeight,Screen.fullScreen);
        // Resetting to the full viewport first makes cams[0].aspect report the whole screen's
        // ratio, so at least one camera is required.
        for(int i=0;i<cams.Length;i++)cams[i].rect=new Rect(0f,0f,1f,1f);
        float ar=cams[0].aspect;
        if(ar>=res)
        {
            float cut=(ar-res)/ar;
            for(int i=0;i<cams.Length;i++)cams[i].rect=new Rect(cut/2,0f,1f-cut,1f);
        }
        else
        {
            // For a 4:3 screen, s=0.75 and cut=0.25, giving a band that starts at y=0.125 with
            // height 0.75.
            float r=9f/16,s=1f/ar;
            float cut=(s-r)/s;
            for(int i=0;i<cams.Length;i++)cams[i].rect=new Rect(0f,cut/2,1f,1f-cut);
        }
        ww=Screen.width;hh=Screen.height;fs=Screen.fullScreen;
    }
}
