/*
 * Shows a car as a flat sprite by swapping prerendered textures to match the car's tilt. Load must
 * be called first: it caches the transform, material and rotation, then starts a coroutine that
 * loads every frame, and an alternate set when useAltFrames is on, reporting each image to the
 * LoadingScript. Only after all images are loaded does it set updating and start a per-frame loop.
 * That loop measures the line from back wheel to front wheel, picks the frame for that angle, and
 * flips between the two texture sets every 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class CarSprite : MonoBehaviour {
	public Transform backWheel;
	public Transform frontWheel;
	public Texture2D[] frames;
	public Texture2D[] altframes;
	public bool useAltFrames = true;
	public string folderName;
	public string imagePathPrefix;
	public int frameCount;
	public bool updating = false;
	bool altThisFrame = false;
	float frameMax;
	Quaternion lockedRotation;
	Transform myTransform;
	Material myMaterial;
	float altTime;
	LoadingScript loadHandler;
	
	public void Load(LoadingScript myLoader)
	{
		folderName = PlayerPrefs.GetString("CarLoadPath");
		loadHandler = myLoader;
		myMaterial = renderer.sharedMaterial;
		myTransform = transform;
		frameMax = frameCount;
		lockedRotation = transform.rotation;
		StartCoroutine(LoadImages());		
	}
	
	IEnumerator LoadImages()
	{
		frames = new Texture2D[frameCount];
		if(useAltFrames)
		{
			altframes = new Texture2D[frameCount];
		}
		for(var i = 0; i< frameCount; i++)
		{
			// Names are zero-padded to four digits, so prefix "car" with i = 7 loads "car0007";
			// alternate frames come from the same folder name with "Alt" appended.
			frames[i] = Resources.Load(folderName + "/" + imagePathPrefix + i.ToString("D4")) as Texture2D;
			loadHandler.imageLoaded();
			// Yields one frame per image, so loading is spread out and the loader can count
			// progress.
			yield return null;
			if(useAltFrames)
			{
				altframes[i] = Resources.Load(folderName + "Alt/" + imagePathPrefix + i.ToString("D4")) as Texture2D;
				loadHandler.imageLoaded();
				yield return null;
			}
		}
		
		updating = true;
		StartCoroutine(Updating());
	}
	
	IEnumerator Updating()
	{
		while(updating)
		{
			// Resetting to the rotation saved in Load keeps the sprite's own orientation fixed;
			// only the texture shows the tilt.
			myTransform.rotation = lockedRotation;
			Vector3 delta = frontWheel.position - backWheel.position;
			// Degrees in (-180, 180]. With 36 frames, -90 maps to frame 9 and +90 to 36 - 9 = 27,
			// so negative angles fill the first half of the set and positive ones the second.
			float angle = Mathf.Atan2(delta.y, delta.z)*180f/Mathf.PI;
			int f;
			if(angle>0)
			{
			 	f = (int)(frameMax - angle/360f*frameMax);
				// A positive angle small enough to round to nothing would give index frameMax, one
				// past the end, so it wraps to 0.
				if(f == frameMax)
				{
					f = 0;
				}
			}
			else
			{
				f = (int)(-angle/360f*frameMax);
			}
			
			if(useAltFrames)
			{
				altTime += Time.deltaTime;
				// The timer is reset to zero rather than reduced by 0.2, so any time past the
				// threshold is dropped.
				if(altTime > 0.2f)
				{
					altTime = 0f;
					altThisFrame = !altThisFrame;
				}
				
				if(altThisFrame)
				{
					myMaterial.mainTexture = altframes[f];
				}
				else
				{
					myMaterial.mainTexture = frames[f];
				}
			}
			else
			{
				myMaterial.mainTexture = frames[f];
			}
			yield return null;
		}
	}
}
