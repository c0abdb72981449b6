/*
 * Lazily created singleton that drives projected shadows. Turning shadowState on builds an
 * orthographic camera once; it renders only layer 10 through a replacement shader into a 512x512
 * texture. It then publishes that texture and a darkness value as global shader properties.
 * updateMatrix refreshes the global shadowMatrix from the camera and only works while shadows are
 * on. Turning shadows off disables the camera and sets _showShadow to 0 but keeps the camera and
 * texture for reuse, and each assignment to the state sends SHADOW_STATE_CHANGE.
 */
using UnityEngine;

public class ShadowMananger {
	private static ShadowMananger _instance;
	private bool _shadowState;
	private Camera shadowCam;
	private RenderTexture _rTexture;
	private Matrix4x4 _matVP;
	private ShadowAdjust sa;
	private bool isInit;
	private Matrix4x4 camProjection;

	public ShadowMananger(){
		
	}

	public static ShadowMananger instance{
		get{
			if(_instance==null){
				_instance=new ShadowMananger();
			}
			return _instance;
		}
	}

	public Matrix4x4 matVP{
		get{
			return _matVP;
		}
	}

	public RenderTexture rTexture{
		get{
			return _rTexture;
		}
	}

	public int shadowLayer{
		get{
			// 1 << 10 is 1024, the culling-mask bit for layer 10.
			return 1<<shadowLayerIndex;
		}
	}

	public int shadowLayerIndex{
		get{
			return 10;
		}
	}

	public bool shadowState{
		get{
			return _shadowState;
		}
		set{
			_shadowState=value;
			if(_shadowState){
				buildShadowCam();
			}else{
				if(shadowCam!=null){
					shadowCam.enabled=false;
				}
				Shader.SetGlobalFloat("_showShadow",0f);
			}
			// Sent after either branch, even when the assigned value equals the current one.
			MsgUtil.callFunc("SHADOW_STATE_CHANGE");
		}
	}

	private void buildShadowCam(){
		if(shadowCam==null){
			GameObject root=ContainerUtil.getConainer("camRoot");
			GameObject camGo=UICreate.createGameObject(root);
			camGo.name="shadowCam";
			shadowCam=camGo.AddComponent<Camera>();
			shadowCam.clearFlags=CameraClearFlags.SolidColor;
			shadowCam.backgroundColor=Color.white;
			shadowCam.orthographic=true;
			shadowCam.orthographicSize=5f;
			shadowCam.nearClipPlane=1f;
			shadowCam.farClipPlane=50f;
			shadowCam.allowHDR=false;
			shadowCam.allowMSAA=false;
			shadowCam.cullingMask=shadowLayer;
			shadowCam.transform.localPosition=CommonConfig.getShadowCamPos();
			// The camera is placed in root's local space and then turned to face root's origin.
			shadowCam.transform.LookAt(root.transform);
			shadowCam.SetReplacementShader(ShaderMananger.getInstance().getShader("genShadow"),null);
			_rTexture=new RenderTexture(512,512,0,RenderTextureFormat.ARGB32);
			shadowCam.targetTexture=_rTexture;
		}
		shadowCam.enabled=true;
		Shader.SetGlobalFloat("_showShadow",1f);
		// The config value is a percentage; 40 becomes 0.4. updateGray uses the same scale.
		Shader.SetGlobalFloat("_shadowDark",CommonConfig.getShadowDark()/100f);
		Shader.SetGlobalTexture("_shadowTex",rTexture);
	}

	private string matrixToString(Matrix4x4 m){
		// Produces the 16 entries row by row, separated by commas.
		string str="";
		for(int row=0;row<4;row++){
			for(int col=0;col<4;col++){
				if(row!=0 || col!=0){
					str+=",";
				}
				str+=m[row,col].ToString();
			}
		}
		return str;
	}

	public void updateMatrix(){
		if(_shadowState){
			// Passing true adjusts the projection for rendering into a texture on the current
			// graphics API.
			camProjection=GL.GetGPUProjectionMatrix(shadowCam.projectionMatrix,true);
			camProjection.m22=-0.02040815f;
			camProjection.m23=-0.02040815f;
			Matrix4x4 view=shadowCam.worldToCameraMatrix;
			// Projection times view maps world positions into the shadow camera's clip space.
			_matVP=camProjection*view;
			Shader.SetGlobalMatrix("shadowMatrix",_matVP);
		}
	}

	public void updateGray(int val){
		if(!_shadowState){
			return;
		}
		Shader.SetGlobalFloat("_shadowDark",val/100f);
	}

	public void updateAngle1(float val){
		// Angle and radius updates are ignored unless shadows are on and an adjuster exists; each
		// one raises canAdjust after writing its value.
		if(!_shadowState || sa==null){
			return;
		}
		sa.angle1=val;
		sa.canAdjust=true;
	}

	public void updateAngle2(float val){
		if(!_shadowState || sa==null){
			return;
		}
		sa.angle2=val;
		sa.canAdjust=true;
	}

	public void updateR(float val){
		if(!_shadowState || sa==null){
			return;
		}
		sa.r=val;
		sa.canAdjust=true;
	}

	public void updateCareamX(float posX){
		// The camera-position setters need shadowCam to exist, which first happens when
		// shadowState is set to true.
		Vector3 p=shadowCam.transform.localPosition;
		shadowCam.transform.localPosition=new Vector3(posX,p.y,p.z);
	}

	public void updateCareamY(float posY){
		Vector3 p=shadowCam.transform.localPosition;
		shadowCam.transform.localPosition=new Vector3(p.x,posY,p.z);
	}

	public void updateCareamZ(float posZ){
		Vector3 p=shadowCam.transform.localPosition;
		shadowCam.transform.localPosition=new Vector3(p.x,p.y,posZ);
	}
}
