/*
 * Controls the runner's forward speed and dash state. Update raises speed by m_spDelta per second
 * toward MAX_SPEED unless the tutorial is running. While RoleControl's m_bDash is set, it runs
 * either a distance-based head-boost dash or a timed normal dash. StartDash and HeadBoost record a
 * restore speed and call RenderBeginDash, which gives each model material a translucent rage look
 * and saves the originals into the Normal arrays; RenderEndDash writes them back in the same
 * order. SetRenderer must run before SetEnable, Reset or any dash, because every visual loop walks
 * m_ModelRendererArray.
 */
using UnityEngine;

public class SpeedManager : MonoBehaviour {
	
		/// <summary>
		/// Assigned in Awake; other scripts reach this component through it, and the last instance
		/// to wake wins.
		/// </summary>
		public static SpeedManager m_pIns;
	
		/// <summary>
		/// Update does nothing while this is false; both Pause and SetEnable write it.
		/// </summary>
		private bool m_bEnable;
	
		public static float MIN_SPEED = 0.9f;
		public static float MAX_SPEED = 2.2f;
	    public static float REVIVE_TEST_SPEED = 1.5f;
	    public static float REVIVE_REDUCE_SPEED = 0.15f;
		public float speed = MIN_SPEED;
		public static float m_spDelta = 0.02f;//速度变化率
		/// <summary>
		/// Added to the current speed when a dash starts to form the restore speed, capped at
		/// MAX_SPEED: speed 1.5 gives 1.9, and speed 2.0 gives 2.4, which is capped to 2.2.
		/// </summary>
		private float dashEndAddedSpeed = 0.4f;
		/// <summary>
		/// Ceiling that both dash phases accelerate toward at one unit per second.
		/// </summary>
		public static float DASH_SPEED = 5f;
		private static float COLOR_SPEED = 2.5f; 
		private float dashTimer;
		private float dashStartSpeed;
		/// <summary>
		/// Signed per-second rate applied to r, g and b during the end-of-dash flicker; it starts
		/// negative so colours darken first, and it is shared by every material.
		/// </summary>
		private float m_colorSpeed = -COLOR_SPEED;
		
		public float m_DashTime;
		/// <summary>
		/// Value of GameUIController.m_Distance at which the head boost ends.
		/// </summary>
		private float m_HeadBoostDis;
		private bool m_bEnableHeadBoost;
		
		private Renderer[] m_ModelRendererArray;	
		/// <summary>
		/// Rage textures are indexed by material index within a renderer, while the Normal arrays
		/// are indexed by the running count across all renderers.
		/// </summary>
		public Texture[] m_RageTexArray;
		public Texture[] m_NormalTexArray;
		public Shader[] m_NormalShaderArray;
		public Color[] m_NormalColorArray;
		
		public GameObject[] m_RageEffectList;
		
		void Awake()
		{
				m_pIns = this;
		}
	
	  public void Pause(bool bPause)
	    {
	        m_bEnable = !bPause;
	    }
		void Start ()
		{
				for(int i = 0 ; i < m_RageEffectList.Length; ++i)
				{
						m_RageEffectList[i].renderer.enabled = false;
				}
		}
	
		/// <summary>
		/// Copies the elements into a fresh array, so later changes to the caller's array slots do
		/// not reach this one.
		/// </summary>
		public void SetRenderer(Renderer[] tRenders)
	   {
	        m_ModelRendererArray =null;	
	        m_ModelRendererArray = new Renderer[tRenders.Length];
	        for (int i = 0; i < tRenders.Length; i++)
	            m_ModelRendererArray[i] = tRenders[i];
	    }
	
		/// <summary>
		/// Clears the saved textures and shaders but not the colours; a null saved shader later
		/// makes RenderEndDash stop early.
		/// </summary>
		private void ClearNormalData()
		{
				for(int i = 0 ; i < m_NormalTexArray.Length; ++i)
				{
						m_NormalTexArray[i] = null;
				}
				for(int i = 0 ; i < m_NormalShaderArray.Length; ++i)
				{
						m_NormalShaderArray[i] = null;
				}
		}
		
		/// <summary>
		/// SetEnable runs first because its RenderEndDash may assign speed; MIN_SPEED then
		/// overrides it.
		/// </summary>
		public void Reset(bool able)
		{
				SetEnable(able);
				speed = MIN_SPEED;
		}
		/// <summary>
		/// Whether enabling or disabling, any dash look, the head boost and the rage effects are
		/// switched off.
		/// </summary>
		public void SetEnable(bool able)
	    {
					m_bEnable = able;
	        	
	        	RenderEndDash();
	        	
	            m_bEnableHeadBoost = false;
	            
	            for(int i = 0 ; i < m_RageEffectList.Length; ++i)
				{
						m_RageEffectList[i].renderer.enabled = false;
				}
	    }
		
		/// <summary>
		/// 金头看广告用的功能
		/// </summary>
		/// <param name="speedDownEx">Speed down ex.</param>
		public void ChangeSpeed(float speedDownEx)
		{
				// A negative argument lowers speed, then the result is clamped: speed 1.0 with
				// -0.3 gives 0.7, which is raised to 0.9.
				speed += speedDownEx;
				if (speed < MIN_SPEED)
		        {
		            speed = MIN_SPEED;
		        }
		        else if (speed > MAX_SPEED)
		        {
		            speed = MAX_SPEED;
		        }
		}
		
		void Update ()
		{	
				if(!m_bEnable)
					return;
	
		        // Dash handling runs before the tutorial check, so dashes still progress during
		        // the tutorial; it is skipped entirely when Common.Debug is set.
		        if (RoleControl.m_pIns.m_bDash&&!Common.Debug)
		        {
			            if (m_bEnableHeadBoost)
			            {
			                ProcHeadBoostDash();
			            }
			            else
			            {
			                ProcNormalDash();
			            }
		        }
				if(TutorialManager.m_pIns.m_Enable)
					return;
				// At 0.02 per second, going from 0.9 to 2.2 takes 65 seconds. The last step can
				// pass MAX_SPEED by one frame's increment, and growth also stops while a dash
				// holds speed above the cap.
				if(speed < MAX_SPEED)//未到达极限
				{
						speed += m_spDelta * Time.deltaTime;
						
						if(speed >= MAX_SPEED)
						{
								Debug.Log("Reach Max Speed");
						}
				}
				
		}
		
		//朝天牛
		public void HeadBoost(float distance)
		{
			    // Unlike StartDash, this recomputes the restore speed even if a dash is already
			    // running.
			    dashStartSpeed = speed + dashEndAddedSpeed;
			    if (dashStartSpeed > MAX_SPEED)
			    {
			        dashStartSpeed = MAX_SPEED;
			    }
			    m_HeadBoostDis = distance;
			    m_bEnableHeadBoost = true;
			    // RenderBeginDash returns at once if a dash is already active, so the saved
			    // originals are not overwritten with rage materials.
			    RenderBeginDash();
		
			    CameraFocus.m_pIns.StartShakeFollow(2f);
		}
	
		public void StartDash(float dashTime)
		{
				// A normal dash cannot start during, or replace, a head boost.
				if (m_bEnableHeadBoost)
				{
						return;
				}
				// A dash during a dash runs its full time again and keeps the first restore speed.
				if (!RoleControl.m_pIns.m_bDash)
				{
						dashStartSpeed = speed + dashEndAddedSpeed;
				}
				if (dashStartSpeed > MAX_SPEED)
				{
						dashStartSpeed = MAX_SPEED;
				}
				dashTimer = 0;
				m_DashTime = dashTime;
				RenderBeginDash();
				CameraFocus.m_pIns.StartShakeFollow(2f);
		}
	
		public void RenderBeginDash()
		{
				// This guard keeps materials that already have the rage look from being saved as
				// originals.
				if(RoleControl.m_pIns.m_bDash)
					return;
				
				Shadow.m_pIns.SetRenderEnable(false);
	
				
		        int bufferIndex = 0;
		        for (int j = 0; j < m_ModelRendererArray.Length; ++j)
			    {
			          		    Renderer cTempObj = m_ModelRendererArray[j];
			           		    for (int k = 0; k < cTempObj.materials.Length; ++k)
							    {
										    // If either shader cannot be found, the material is
										    // skipped and bufferIndex does not advance.
										    Shader normalShader = Shader.Find("Transparent/Diffuse");
										    Shader fireShader = Shader.Find("Transparent/Cutout_Cullnone");
										    if (normalShader == null || cTempObj == null || fireShader == null)
										    {
										        continue;
										    }
										    // bufferIndex counts materials across all renderers,
										    // so the saved shader, colour and texture arrays must
										    // hold at least the total material count.
										    m_NormalShaderArray[bufferIndex] = cTempObj.materials[k].shader;
										    // The colour is saved only for these two shaders; for
										    // other shaders the slot keeps whatever it held
										    // before.
										    if (cTempObj.materials[k].shader == normalShader || cTempObj.materials[k].shader == fireShader)
										    {
										        m_NormalColorArray[bufferIndex] = cTempObj.materials[k].color;
										    }
										    cTempObj.materials[k].shader = normalShader;
										    // White at half alpha, which gives the translucent
										    // look under Transparent/Diffuse.
										    cTempObj.materials[k].color = new Color(1, 1, 1, 0.5f);
										    m_NormalTexArray[bufferIndex] = cTempObj.materials[k].mainTexture;
										
										    cTempObj.materials[k].mainTexture = m_RageTexArray[k];
										    ++bufferIndex;
					            }
				    }
			    for(int i = 0 ; i < m_RageEffectList.Length; ++i)
			        {
			      	    	m_RageEffectList[i].renderer.enabled = true;
			       }
			
			
		       		     // The flag is set only after the swap, so Update's dash branch starts on
		       		     // the next frame.
		       		     RoleControl.m_pIns.m_bDash = true;
			    //normal->run+flicking
			    RoleControl.m_pIns._event_Animation_End();
			    // Switches the role to its run animation at 1.25 times speed for the dash; the
			    // slowdown phases set the ratio back to 1.
			    RoleControl.m_pIns.SetAnimSpeedRation(1.25f);
			    RoleControl.m_pIns.PlayRunAnim();
			
			    // The help collider stays on for the dash and is switched off at the end of
			    // RenderEndDash.
			    SceneBuilder.m_pIns.EnableHelpCollider(true);
				
		}
	
		public void RenderEndDash()
		{
				// Also called from SetEnable and Reset, so the materials are restored and the
				// speed is set to dashStartSpeed even when no dash was active (Reset then sets
				// MIN_SPEED).
				dashTimer = 0;//clear time
		        // Clearing the flag first stops Update's dash handling from the next frame.
		        RoleControl.m_pIns.m_bDash = false;		       
		               
		        Shadow.m_pIns.SetRenderEnable(true);
				
				int bufferIndex = 0;
				
				 for (int j = 0; j < m_ModelRendererArray.Length; ++j)
			    {
            					Renderer cTempObj = m_ModelRendererArray[j];
            					for (int k = 0; k < cTempObj.materials.Length; ++k)
								{
							            // When the saved shader at this index is null, as after
							            // ClearNormalData, the method returns here. That also
							            // skips the speed restore, the clearing and the
							            // help-collider call.
							            if (m_NormalShaderArray[k] == null)
							            {
							                return;
							            }
							            Shader normalShader = Shader.Find("Transparent/Diffuse");
							            Shader fireShader = Shader.Find("Transparent/Cutout_Cullnone");
							            // Restores in the same order as saving, so the renderer
							            // list and material counts must not change between begin
							            // and end.
							            cTempObj.materials[k].shader = m_NormalShaderArray[bufferIndex];
							            if (cTempObj.materials[k].shader == normalShader || cTempObj.materials[k].shader == fireShader)
							            {
							                cTempObj.materials[k].color = m_NormalColorArray[bufferIndex];
							            }
							            cTempObj.materials[k].mainTexture = m_NormalTexArray[bufferIndex];
							            ++bufferIndex;
							        }
			    }
				
				
				// For example, a dash begun at 1.5 returns the runner to 1.9.
				speed = dashStartSpeed;
				ClearNormalData();
				SceneBuilder.m_pIns.EnableHelpCollider(false);
		}
	
		private void ProcHeadBoostDash()
	    {
				
				float fDistance = GameUIController.m_pIns.m_Distance;
				// There are three phases. Past the target distance, the boost ends. Within
				// Common.DASH_STOP_DIS_TIP of the target, speed slows and the colours flicker.
				// Otherwise, speed climbs toward DASH_SPEED.
				if (fDistance > m_HeadBoostDis)
				{
						RenderEndDash();
						m_bEnableHeadBoost = false;
						GameUIController.m_pIns.HeadBoostEnd();
				}
				else if (fDistance > m_HeadBoostDis - Common.DASH_STOP_DIS_TIP)
				{
							GameUIController.m_pIns.HeadBoostNearEnd();
					        if (speed > dashStartSpeed)
					        {
					             // Eases down at 2 units per second, and may undershoot
					             // dashStartSpeed by one frame's step.
					             speed -= 2f * Time.deltaTime;
					        }
					
					        for (int i = 0; i < m_RageEffectList.Length; ++i)
					        {
					      	      m_RageEffectList[i].renderer.enabled = false;
					        }
					
					        RoleControl.m_pIns.SetAnimSpeedRation(1f);
					
					        for (int j = 0; j < m_ModelRendererArray.Length; ++j)
					        {
						            Renderer cTempObj = m_ModelRendererArray[j];
						            for (int k = 0; k < cTempObj.materials.Length; ++k)
						            {
						                Color tempColor = cTempObj.materials[k].color;
						                // This bounces the colour between full and about 0.3
						                // green: at a rate of 2.5, a sweep from 1 down to 0.3
						                // takes 0.28 seconds. Because the rate is shared, one
						                // material's flip affects every material after it.
						                if (tempColor.g >= 1 && m_colorSpeed > 0)
						                {
						                    m_colorSpeed = -m_colorSpeed;
						                }
						                else if (tempColor.g < 0.3f && m_colorSpeed < 0)
						                {
						                    m_colorSpeed = -m_colorSpeed;
						                }
						                tempColor.r += m_colorSpeed * Time.deltaTime;
						                tempColor.r = Mathf.Clamp(tempColor.r, 0f, 1f);
						                tempColor.g += m_colorSpeed * Time.deltaTime;
						                tempColor.g = Mathf.Clamp(tempColor.g, 0f, 1f);
						                tempColor.b += m_colorSpeed * Time.deltaTime;
						                tempColor.b = Mathf.Clamp(tempColor.b, 0f, 1f);
						                cTempObj.materials[k].color = tempColor;
						            }
					      }
				}
			    else if (speed < SpeedManager.DASH_SPEED)
			    {
			    	    // One unit per second, so climbing from 1.9 to 5 takes 3.1 seconds.
			    	    speed += Time.deltaTime;
			    }
				
	    }
		//普通magent使用
		private void ProcNormalDash()
	    {
				// Time-based counterpart of the head boost: it ends after m_DashTime seconds and
				// slows and flickers during the final Common.DASH_STOP_TIP seconds.
				dashTimer += Time.deltaTime;
		        if (dashTimer > m_DashTime)
		        {
			            RenderEndDash();
		        }
		        else if (dashTimer > m_DashTime - Common.DASH_STOP_TIP)
		        {
			            if (speed > dashStartSpeed)
			            {
			                speed -= 2f * Time.deltaTime;
			            }
			
			            for (int i = 0; i < m_RageEffectList.Length; ++i)
			            {
			                m_RageEffectList[i].renderer.enabled = false;
			            }
			
			            RoleControl.m_pIns.SetAnimSpeedRation(1f);
			
			            //speed
			            speed = dashStartSpeed;
			
			            for (int j = 0; j < m_ModelRendererArray.Length; ++j)
			            {
				                Renderer cTempObj = m_ModelRendererArray[j];
				                for (int k = 0; k < cTempObj.materials.Length; ++k)
				                {
				                    Color tempColor = cTempObj.materials[k].color;
				                    if (tempColor.g >= 1 && m_colorSpeed > 0)
				                    {
				                        m_colorSpeed = -m_colorSpeed;
				                    }
				                    else if (tempColor.g < 0.3f && m_colorSpeed < 0)
				                    {
				                        m_colorSpeed = -m_colorSpeed;
				                    }
				                    tempColor.r += m_colorSpeed * Time.deltaTime;
				                    tempColor.r = Mathf.Clamp(tempColor.r, 0f, 1f);
				                    tempColor.g += m_colorSpeed * Time.deltaTime;
				                    tempColor.g = Mathf.Clamp(tempColor.g, 0f, 1f);
				                    tempColor.b += m_colorSpeed * Time.deltaTime;
				                    tempColor.b = Mathf.Clamp(tempColor.b, 0f, 1f);
				                    cTempObj.materials[k].color = tempColor;
				                }
			            }
		        }
		        else if (speed < SpeedManager.DASH_SPEED)
		        {
			            speed += Time.deltaTime;
		        }
	    }
}
