using UnityEngine;

[RequireComponent(typeof (GUITexture))]
public class SetupScale : MonoBehaviour
{
	public AspectRatioExtended aspectRatioTypeInEditorMode;
	private AspectRatioExtended aspectRatioTypeInCurrentDevice;
	public ScaleModeExtended scalingMode = ScaleModeExtended.ScaleToFit;
	public enum AspectRatioExtended
	{
		NAN,
		iPhones, //1.5 aspect
		iPad, //1.3333334 aspect
	};
	public enum ScaleModeExtended
	{
		NAN,
		ScaleToFit, //Including black bar but can see whole texture
		ScaleToFill, //Excluding black bar but something goes out of screen
	};

	public void Awake()
		{
			// Without an editor aspect there is no target ratio, so nothing is rescaled.
			if(this.aspectRatioTypeInEditorMode == AspectRatioExtended.NAN)
			{
				Debug.LogError("Current Aspect Ratio should be set to use scaling!");
				return;
			}
			
			if(this.scalingMode != ScaleModeExtended.NAN)
			{
				//try to apply choosed scaling mode.
				scaleTheTextureWithScreen();
			}
		}	
	
	public bool isAspectRatioSameWithEditor()
	{
		return true;
	}

	public void scaleTheTextureWithScreen()
	{					
		// Integer division would truncate, so both sides are cast to float first. Example:
		// 1024/768 gives 1.3333334.
		float currentDeviceAspect = (float) Screen.width / (float) Screen.height;
		
		// The object's own x/y scale acts as the editor aspect and feeds both scaling formulas
		// below.
		float editorAspect = this.transform.localScale.x / this.transform.localScale.y;
		
		float aspectRatio = 0;
		
		//Decide inset aspect ratio (1.5 or 1.3333334)
		switch(this.aspectRatioTypeInEditorMode)
		{
		case AspectRatioExtended.iPhones://1.5 aspect
			aspectRatio = (float)3/(float)2;
			break;
		case AspectRatioExtended.iPad://1.333334 aspect
			aspectRatio = (float)4/(float)3;
			break;
		default:
			aspectRatio = -1;	
			break;
		}
		
		//Where am I? Which device now?
		//If it is same then do not rescale, you are in same device with sprite
		
		this.aspectRatioTypeInCurrentDevice = AspectRatioExtended.NAN;
		
		//iphone 3g / iphone4
		if(currentDeviceAspect == (float)480/(float)320 || currentDeviceAspect == (float)960/(float)640)
		{
			this.aspectRatioTypeInCurrentDevice = AspectRatioExtended.iPhones;
		}
		else if(currentDeviceAspect == (float)1024/(float)768 || currentDeviceAspect == (float)2048/(float)1536)
		{
			this.aspectRatioTypeInCurrentDevice = AspectRatioExtended.iPad;
		}
		
		Debug.Log("Aspect Ratio Type Current Device : " + this.aspectRatioTypeInCurrentDevice);
		
		//If we are are in different resolution decide how to rescale...
		if(this.aspectRatioTypeInEditorMode != this.aspectRatioTypeInCurrentDevice && 
			this.aspectRatioTypeInEditorMode != AspectRatioExtended.NAN && 
			this.aspectRatioTypeInCurrentDevice != AspectRatioExtended.NAN)
		{
			// Only runs when the art is wider than the screen, e.g. 1.5 art on a 1.3333334 screen.
			if(aspectRatio > currentDeviceAspect)
			{
				switch(this.scalingMode)
				{
				case ScaleModeExtended.ScaleToFit:
					// Keeps x and shrinks y. Example: x=1, y=1 gives y = 1.3333334 / 1.5 = 0.889,
					// so the whole image fits.
					this.transform.localScale = new Vector3(this.transform.localScale.x, (this.transform.localScale.x * currentDeviceAspect) / (aspectRatio * editorAspect), this.transform.localScale.z);
					
                    break;
				case ScaleModeExtended.ScaleToFill:
					// Keeps y and widens x. Example: x=1, y=1 gives x = 1.5 / 1.3333334 = 1.125,
					// so the sides run off screen.
					this.transform.localScale = new Vector3((this.transform.localScale.y * (aspectRatio * editorAspect)) / currentDeviceAspect, this.transform.localScale.y, this.transform.localScale.z);
					
					break;
				default:
					break;
				}
			}
		}
	}
		
}
