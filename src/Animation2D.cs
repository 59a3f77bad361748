/*
 * Plays flipbook sprite animations by swapping the renderer's main texture. Start loads the
 * numbered frames of every Anim entry from Resources into a dictionary keyed by its path, and
 * Update advances the current frame on a timer scaled by that entry's speed, looping or stopping
 * at the end. Callers pick a clip by name or index, forwards, backwards or frozen on one frame;
 * each setter restarts playback, so callers compare getCurrentAnimationId first to avoid
 * restarting a clip every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class Animation2D : MonoBehaviour
{
	public Anim[]								m_anim;
	public bool									m_bend;
	
	private int									m_icurrentAnimation;
	private int									m_icurrentFrameAnimation;
	/// <summary>
	/// Frame count per clip, indexed like m_anim.
	/// </summary>
	private int[]								m_inumberFrame;
	/// <summary>
	/// Set by setOneFrameAnimation so the next Update shows the chosen frame even though playback
	/// is paused.
	/// </summary>
	private bool								m_boneFrameRequiered;
	private bool								m_breversed;
	private bool								m_bplayed = true;
	private float								m_ftimer;
	
	private Dictionary<string, Texture[]>		m_animations;
	
	// Use this for initialization
	void Start ()
	{
		m_animations = new Dictionary<string, Texture[]>();
		m_inumberFrame = new int[m_anim.Length];
		
		for(int idAnim = 0; idAnim < m_anim.Length; idAnim++)
		{
			List<Texture> listFrames = new List<Texture>();
			Texture tex = null;
			int idFrame = 0;
			
			do
			{
				// Frames load as "<path>/<path>_<n>" counting n up from 0 until a load fails; e.g.
				// path "run" with run_0 and run_1 present gives 2 frames. A missing run_0 gives an
				// empty clip.
				string szframeName = m_anim[idAnim].m_szpath + "_" + idFrame;
				tex = Resources.Load(m_anim[idAnim].m_szpath + "/" + szframeName) as Texture;
				
				if(tex)
				{
					listFrames.Add(tex);
				}
				else
				{
					tex = null;
				}
				
				idFrame++;
			}while(tex);
			
			m_inumberFrame[idAnim] = listFrames.Count;
			
			int idCopy = 0;
			// Entries sharing a path overwrite the same dictionary slot, so the later entry's
			// frames are kept.
			m_animations[m_anim[idAnim].m_szpath] = new Texture[m_inumberFrame[idAnim]];
			
			foreach(Texture frame in listFrames)
			{
				m_animations[m_anim[idAnim].m_szpath][idCopy] = frame;
				idCopy++;
			}
		}
		
		m_bend = false;
		m_ftimer = 0.1f;
		m_icurrentAnimation = 0;
		m_icurrentFrameAnimation = 0;
		
		// Clip 0 must have at least one frame, since its first frame is shown right away.
		renderer.material.mainTexture = m_animations[m_anim[m_icurrentAnimation].m_szpath][m_icurrentFrameAnimation];
		renderer.material.shader = Shader.Find("Transparent/Cutout/Soft Edge Unlit");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_bplayed)
		{
			// The timer is reset to 0.025 after each frame and reduced by deltaTime times the clip
			// speed, so speed 1 gives about 40 frames per second and speed 2 about 80, capped at
			// one frame per Update.
			if(m_ftimer <= 0f)
			{
				if(!m_bend)
				{
					if(!m_breversed)
					{
						m_icurrentFrameAnimation++;
					}
					else
					{
						m_icurrentFrameAnimation--;
					}
				}
				
				// Past the last frame (or below 0 when reversed), loops back to frame 0 (to the last
				// frame when reversed) or stops on the last shown frame.
				if(m_icurrentFrameAnimation > m_inumberFrame[m_icurrentAnimation] - 1 
					|| (m_breversed && m_icurrentFrameAnimation < 0))
				{
					if(m_anim[m_icurrentAnimation].m_bloop)
					{
						m_icurrentFrameAnimation = m_breversed ? m_inumberFrame[m_icurrentAnimation] - 1 : 0;
					}
					else
					{
						// A non-looping clip leaves the index one past the end, or at -1 when
						// reversed, and stops changing texture, so the last frame stays visible;
						// getCurrentFrame reports that out-of-range index.
						m_bend = true;
						m_breversed = false;
					}
				}
				
				if(!m_bend)
				{
					renderer.material.mainTexture = m_animations[m_anim[m_icurrentAnimation].m_szpath][m_icurrentFrameAnimation];
					m_ftimer = 0.025f;
				}
			}
			else
			{
				m_ftimer -= Time.deltaTime * m_anim[m_icurrentAnimation].m_fspeed;
			}
		}
		
		if(m_boneFrameRequiered)
		{
			renderer.material.mainTexture = m_animations[m_anim[m_icurrentAnimation].m_szpath][m_icurrentFrameAnimation];
			m_boneFrameRequiered = false;
		}
	}
	
	public void setAnimation(string _szname)
	{
		bool bfound = false;
		
		for(int idAnim = 0; idAnim < m_anim.Length; idAnim++)
		{
			if(m_anim[idAnim].m_szpath == _szname)
			{
				m_icurrentFrameAnimation = 0;
				m_bend = false;
				m_breversed = false;
				m_icurrentAnimation = idAnim;
				m_bplayed = true;
				bfound = true;
				break;
			}
		}
		
		if(!bfound)
		{
			Debug.Log(_szname + "introuvable !!!");
		}
	}
	
	public void setAnimation(int _iid)
	{
		bool bfound = false;
		
		// Ids at or above the clip count are logged and ignored, leaving the current clip playing.
		if(_iid < m_anim.Length)
		{
			m_icurrentFrameAnimation = 0;
			m_bend = false;
			m_breversed = false;
			m_icurrentAnimation = _iid;
			m_bplayed = true;
			bfound = true;
		}
		
		if(!bfound)
		{
			Debug.Log("animation id : " + _iid + " introuvable !!!");
		}
	}
	
	public void setReversedAnimation(string _szname)
	{
		bool bfound = false;
		
		for(int idAnim = 0; idAnim < m_anim.Length; idAnim++)
		{
			if(m_anim[idAnim].m_szpath == _szname)
			{
				m_icurrentAnimation = idAnim;
				// Starting one past the last frame lets the first decrement in Update show the
				// last frame.
				m_icurrentFrameAnimation = m_inumberFrame[m_icurrentAnimation];
				m_bend = false;
				m_bplayed = true;
				m_breversed = true;
				bfound = true;
				break;
			}
		}
		
		if(!bfound)
		{
			Debug.Log(_szname + "introuvable !!!");
		}
	}
	
	public void setOneFrameAnimation(string _szname, int _iframe)
	{
		bool bfound = false;
		
		for(int idAnim = 0; idAnim < m_anim.Length; idAnim++)
		{
			if(m_anim[idAnim].m_szpath == _szname)
			{
				m_icurrentFrameAnimation = _iframe;
				m_icurrentAnimation = idAnim;
				m_bend = false;
				// Playback stops, and Update shows the requested frame once through
				// m_boneFrameRequiered.
				m_bplayed = false;
				m_boneFrameRequiered = true;
				bfound = true;
				break;
			}
		}
		
		if(!bfound)
		{
			Debug.Log(_szname + "introuvable !!!");
		}
	}
	
	public int getCurrentFrame()
	{
		return m_icurrentFrameAnimation;
	}
	
	public string getCurrentAnimationName()
	{
		return m_anim[m_icurrentAnimation].m_szpath;
	}
	
	public int getCurrentAnimationId()
	{
		return m_icurrentAnimation;
	}
}
