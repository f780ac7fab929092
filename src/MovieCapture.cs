/*
 * Outside the editor, 'c' saves a numbered screenshot to the working directory, and 'r' toggles
 * frame-by-frame recording into a new take folder. The object survives scene loads, and the take
 * counter is kept in PlayerPrefs so takes keep counting between runs.
 */
using System;
using System.IO;
using UnityEngine;

[System.Serializable]
public class MovieCapture : MonoBehaviour
{
	private string folderName;
	private string realFolder;
	private int frameRate;
	public bool recording;
	/// <summary>
	/// Recording state: 0 is idle, 1 means the folder and frame rate are still to be set up, and 2
	/// is capturing. On the frame recording turns on, the state moves from 0 to 1 to 2 within the
	/// same Update, and that frame is already saved.
	/// </summary>
	private int startRecoring;
	private int take;
	private int count;

	public MovieCapture()
	{
		folderName = "Recording_MMEPTrailer_take";
		realFolder = string.Empty;
		frameRate = 25;
		count = 1;
	}

	public virtual void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
			take = PlayerPrefs.GetInt("take", 0);
	}

	public virtual void Update()
	{
			if(!Application.isEditor)
			{		
				if(Input.GetKeyDown("c"))
				{
					string folderPath= Directory.GetCurrentDirectory()+"/";
					string filename=String.Format("{0}/MMEP_BETA"+count+".png",folderPath);
					Application.CaptureScreenshot(filename);
					count++;
				}
				
				if(Input.GetKeyDown("r"))
				{
					recording= !recording;
					if(recording)
					{
						take++;
						PlayerPrefs.SetInt("take", take);
					}
				}
				
				if(recording && startRecoring==0)
					startRecoring=1;
				
				if(!recording && startRecoring==2)
				{
					startRecoring=0;
					Time.captureFramerate=0;
				}
				
				if(startRecoring==1)
				{
					// A fixed capture frame rate makes each saved frame equal to 1/25 second of
					// game time, however long the save takes.
					Time.captureFramerate=frameRate;
					realFolder=Directory.GetCurrentDirectory()+"/"+folderName+PlayerPrefs.GetInt("take", 0);
					Directory.CreateDirectory(realFolder);
					startRecoring=2;
				}
				
				if(recording && Screen.height!=720)
					Screen.SetResolution(1280,720,false,60);
				
				if(!recording && !Screen.fullScreen)
					Screen.fullScreen=true;
				
				if(recording)
				{
					// Names files by frame count padded to four digits; frame 37 in take 3 gives
					// '0037 shotMMEP_take3.png'.
					string filename=String.Format("{0}/{1:D04} shotMMEP"+"_take"+take.ToString()+".png",realFolder,Time.frameCount);
					Application.CaptureScreenshot(filename);		
				}
				
			}
		
		
	}
	
	public virtual void Main()
	{
	}
}
