/*
 * Game camera controller that tweens position, rotation and field of view between default, result
 * and home views. It themes the cover and particle materials, and scales the fader, cover and
 * background to fill the view. Awake captures the default pose, which MoveToDefault and Reset
 * return to. It runs in edit mode, and in the editor it resizes every frame so the planes follow
 * changes to FOV or aspect.
 */
using UnityEngine;
using GaldaBex.PostEffects;
using DG.Tweening;

[ExecuteInEditMode]
public class SnapFitCamera : MonoBehaviour {
	
	public Camera cameraComponent;
	public CameraFader cameraFader;
	public Transform fader;
	public Transform cover;
	public Transform backGround;
	public Material sceneParticleMaterial1;
	public Material sceneParticleMaterial2;
	
	Vector3 defaultPosition;
	Vector3 defaultRotation;
	Material faderMaterial;
	float defaultFOV;
	
	void Awake () {
		defaultPosition = transform.localPosition;
		defaultRotation = transform.localEulerAngles;
		defaultFOV = cameraComponent.fieldOfView;
	}
	
	void Start () {
		Resize();
	}
	
	public void ApplyTheme(ThemeData themeData) {
		cover.GetComponent<Renderer>().material.mainTexture = themeData.BlockSkin.coverTexture;
		sceneParticleMaterial1.SetColor("_TintColor", themeData.BlockSkin.particleColor1);
		sceneParticleMaterial2.SetColor("_TintColor", themeData.BlockSkin.particleColor2);
	}
	
	public void MoveToDefault() {
		// Sits one unit lower when the player has finished the tutorial and has not removed ads;
		// otherwise it returns to the exact default position.
		if(GameController.Instance.dataManager.playerData.noads || !GameController.Instance.dataManager.playerData.tutorialPlayed) {
			transform.DOLocalMove(defaultPosition, 1f)
				.SetEase(Ease.OutQuart);
		} else {
			transform.DOLocalMove(defaultPosition + new Vector3(0,-1f,0), 1f)
				.SetEase(Ease.OutQuart);
		}
		transform.DOLocalRotate(defaultRotation, 1f)
			.SetEase(Ease.OutQuart);
		DOTween.To(() => FieldOfView, x => FieldOfView = x, defaultFOV, 1f)
			.SetEase(Ease.OutQuart);
	}
	
	public void MoveToResult() {
		// Target FOV shrinks as creatures get smaller, e.g. Creature.Scale 0.5 gives 15 − 2 = 13,
		// and scale 1 gives 14.
		DOTween.To(() => FieldOfView, x => FieldOfView = x, 15f - 1f/Creature.Scale, 0.5f)
			.SetEase(Ease.OutQuart);
		transform.DOLocalMoveY(defaultPosition.y + 1f, 0.5f)
			.SetEase(Ease.OutQuart);
	}
	
	public void MoveToHome(float duration = 0.3f) {
		transform.DOLocalMove(new Vector3(0, 14.5f, -18.8f), duration)
			.SetEase(Ease.InOutSine);
		transform.DOLocalRotate(new Vector3(30f, 0, 0), duration)
			.SetEase(Ease.InOutSine);
		this.DoFOV(19f, duration)
			.SetEase(Ease.InOutSine);
	}
	
	public float FieldOfView {
		get {
			return cameraComponent.fieldOfView;
		}
		set {
			cameraComponent.fieldOfView = value;
		}
	}
	
	public float FaderIntensity {
		get {
			// Fetches the renderer's material once, on first use, and reuses that instance for
			// both reading and writing _Alpha.
			if(faderMaterial==null) faderMaterial = fader.GetComponent<Renderer>().material;
			return faderMaterial.GetFloat("_Alpha");
		}
		set {
			if(faderMaterial==null) faderMaterial = fader.GetComponent<Renderer>().material;
			faderMaterial.SetFloat("_Alpha", value);
		}
	}
	
	/// <summary>
	/// Restores position and FOV only; rotation is left as it is.
	/// </summary>
	public void Reset() {
		transform.localPosition = defaultPosition;
		FieldOfView = defaultFOV;
	}
	
	void Update() {
		if(Application.isEditor) {
			Resize();
		}
	}
	
	public void Resize() {
		if(fader!=null) {
			// Visible height at the object's depth is 2·tan(FOV/2)·z, e.g. FOV 60 at z 10 gives
			// about 11.55, so the Z scale is 1.155 and the X scale is that times the aspect; the
			// 1/10 factor assumes a mesh 10 units across.
			float height = Mathf.Tan(cameraComponent.fieldOfView * Mathf.Deg2Rad * 0.5f) * (fader.localPosition.z) * 2f;
			fader.localScale = new Vector3(height * cameraComponent.aspect / 10f, 1f, height / 10f);
		}
		if(cover!=null) {
			float height = Mathf.Tan(cameraComponent.fieldOfView * Mathf.Deg2Rad * 0.5f) * (cover.localPosition.z) * 2f;
			cover.localScale = new Vector3(height * cameraComponent.aspect / 10f, 1f, height / 10f);
		}  
		if(backGround != null) {
			float height = Mathf.Tan(cameraComponent.fieldOfView * Mathf.Deg2Rad * 0.5f) * (backGround.localPosition.z) * 2f;
			backGround.localScale = new Vector3(height * cameraComponent.aspect / 10f, 1f, height / 10f);
		}  
	}
}
