/*
 * Enlarges the orthographic size on screens narrower than 2:3 in portrait or 3:2 in landscape, so
 * the designed width stays visible; wider screens keep the inspector size.
 */
using UnityEngine;

public class GUICamera : MonoBehaviour {
	
	public eScreenOrientation Orientation = eScreenOrientation.Portrait;
	
	private float m_fBaseScreenFactor;
	
	void  Awake (){
		float cameraScreenFactor = (float)Screen.width/(float)Screen.height;
		if(Orientation == eScreenOrientation.Portrait){
			m_fBaseScreenFactor = 0.66666666666666666666666666666667f;
			if(cameraScreenFactor < m_fBaseScreenFactor){
				// For example, a 0.5 aspect in portrait scales the size by 0.6667 / 0.5, about
				// 1.33.
				camera.orthographicSize = m_fBaseScreenFactor / cameraScreenFactor * camera.orthographicSize;
			}
		}
		if(Orientation == eScreenOrientation.Landscape){
			m_fBaseScreenFactor = 1.5f;
			if(cameraScreenFactor < m_fBaseScreenFactor){
				camera.orthographicSize = m_fBaseScreenFactor / cameraScreenFactor * camera.orthographicSize;
			}
		}
	}
	
}
