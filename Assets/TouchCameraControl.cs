using System;
using Evmefen.Prilaza;
using Evmefen.Prilaza.Presentation.CameraControls;
using Evmefen.Framework.Platform.Extensions;
using UnityEngine;

/// <summary>
/// Moves Mover by one-finger or mouse drags with inertia, sets TargetZoom by pinching, and places
/// the main camera from the zoom curves every frame. Drag and pinch are ignored while IsLocked.
/// </summary>
public class TouchCameraControl : MonoBehaviour {
    /// <summary>
    /// Raised twice per frame, from Update and again after clamping in LateUpdate, always with null
    /// event args.
    /// </summary>
    public static event EventHandler PositionChanged;

    private void OnPositionChanged() {
        if (PositionChanged != null) {
            PositionChanged(this, null);
        }
    }

    public static event EventHandler ZoomChanged;

    private void OnZoomChanged() {
        if (ZoomChanged != null) {
            ZoomChanged(this, new CameraZoomChangedEventArgs(currentZoom));
        }
    }

    // Referenz von außen

    public Transform Mover; // Unity-Object welches sich bewegt um Kamera zu bewegen
    public LayerMask CameraControlLayer; // Collider mit welchen die Maus zur Berechnung der Kameraeingaben raycasten soll

    public float AutoFocusMinDistance = 50f;

    // Es wird unterschieden zwischen kritischen Grenzen TargetZoom>Max und TargetZoom<Min (BounceZoomMax + BounceZoomMin) innerhalb derer Zoomkoordinaten über die Animationskurve gesetzt werden und vom Nutzer nicht geändert werden können
    // Und zwischen den nicht kritischen Grenzen NormalZoomMax + NormalZoomMin innerhalb derer noch Kameraeingaben vom Benutzer verarbeitet und die Kameraposition berechnet wird
    [Range(-0.3f, 1.9f)] public float TargetZoom = 1f;
    
    /// <summary>
    /// Zoom units per second used to pull TargetZoom back into the normal range. At 2, a zoom of
    /// 1.6 is back at 1.3 after about 0.15 s.
    /// </summary>
    public float CameraBounceSpeed = 2f;

    /// <summary>
    /// The limits belong in the order BounceZoomMin &lt;= NormalZoomMin &lt;= NormalZoomMax &lt;=
    /// BounceZoomMax. A pinch is clamped to the bounce range, and Update pulls back into the normal
    /// range.
    /// </summary>
    [Range(-0.3f, 1.9f)] public float BounceZoomMax = 1.6f;

    [Range(-0.3f, 1.9f)] public float NormalZoomMax = 1.3f;

    [Range(-0.3f, 1.9f)]
    public float NormalZoomMin;

    [Range(-0.3f, 1.9f)] public float BounceZoomMin = -0.3f;

    public AnimationCurve CamPosX;
    public AnimationCurve CamPosY;

    public AnimationCurve CamPosZ; // Animationskurven mit welchen zwischen den festgelegten Punkten interpoliert wird

    public Rect CameraMaxBounds; // Grenzen der möglichen Bewegung (in Kamerakoordinaten). Kamera kann nicht außerhalb gezogen werden

    public Rect CameraMinBounds; // Maximaler Bereich welcher von der Kamera erfasst werden kann; mit dem Ziel, dass immer ein Teil des spielbaren Bereichs von der Kamera erfasst wird

    public float MinimumScaleDistanceToRecognize; // Wie groß muss die minimale Fingerbewegung sein, damit die Kamera in/rausgezoomt wird. (gemessen in cm)

    public float Drag = 3f;

    public Vector3
        ClosePos; // Zoomkoordinaten innerhalb der min und max Position liegt die kamera immer, eine Zoomkoordinate von 0 entspricht der minimalen Position (ganz gezoomt)

    public Vector3
        FarPos, BouncePos; // Temp. Zoomkoordinate mit welcher zusätzliches Out-bouncen der Kamera bei außerhalb von min und max "schlafen" simuliert werden kann

    public Vector3 FocusOnBuildingPositionOffset = Vector3.zero;
    public Vector3 SelectBuildingPositionOffset = Vector3.zero;

    public AnimationCurve CamRotX = AnimationCurve.Linear(0, 30, 1.3f, 45);
    public AnimationCurve CamFov = AnimationCurve.EaseInOut(0, 22, 1.3f, 33);

    private Rect cameraBounds; // Grenzen, innerhalb derer das Observer-Objekt sich muss bzw wie viel Platz zum verschieben ist um alle Grenzen von camerabounds zu erfassen

    // Interne Referenzen
    private Vector3 dragStart = Vector3.zero;
    private Camera cam;

    // Bewegung
    private Vector3 camVelocity = Vector3.zero;
    private Vector3 curCamVelocity = Vector3.zero;

    private Vector3 camPosLastFrame;

    /// <summary>
    /// wenn true, dann ist alle eingabe bezüglich kamera deaktiviert
    /// </summary>
    public bool IsLocked { get; private set; }

    // Use this for initialization
    public void Start() {
        cam = Camera.main;
        SetCameraPosition();

        // Only the width and height of cameraBounds are rewritten later. Its x and y stay at
        // CameraMaxBounds and serve as the center of the movement area.
        cameraBounds = CameraMaxBounds;
        cameraBounds.position = CameraMaxBounds.position;

        IsLocked = false;

        currentZoom = TargetZoom;
        zoomBeforeSelection = currentZoom;
    }

    public void Lock() {
        IsLocked = true;
    }

    public void Unlock(Boolean resetZoom = false) {
        // The 0.01 tolerance skips the tween when the zoom is already back. Otherwise input stays
        // locked until the tween completes, and currentZoom follows the animated TargetZoom.
        if (resetZoom && Math.Abs(currentZoom - zoomBeforeSelection) > 0.01f) {
            iTween.ValueTo(Mover.gameObject, iTween.Hash(
                "from", currentZoom,
                "to", zoomBeforeSelection,
                "time", UnlockAnimationTime,
                "easeType", iTween.EaseType.easeOutCubic,
                "onUpdate", new Action<object>(
                    value => { TargetZoom = (Single) value; }
                ),
                "oncomplete", new Action<object>(
                    value => { IsLocked = false; }
                )
            ));
        } else {
            IsLocked = false;
        }
    }

    private const Single SelectionAnimationTime = 0.5f;
    private const Single UnlockAnimationTime = 0.75f;
    private Int32 lastTouchCount;
    private Boolean isDragging;
    private Boolean isPinching;
    private Single pinchDeltaScale;
    private Single intialDistance;
    private Single firstDistance;
    private Single previousDistance;
    private Single currentZoom;
    private Single zoomBeforeSelection;

    /// <summary>
    /// Glides Mover to position plus SelectBuildingPositionOffset in 0.5 s with input locked,
    /// optionally zooming to 0, the ClosePos end of the curves. The earlier zoom is kept for
    /// Unlock(true).
    /// </summary>
    public void Select(Vector3 position, Boolean zoomActive, Action callback) {
        position += SelectBuildingPositionOffset;

        Vector3 startPosition = Mover.position;
        Single startZoom = currentZoom;
        Int32 finalZoom = 0;

        zoomBeforeSelection = currentZoom;

        Lock();
        iTween.ValueTo(Mover.gameObject, iTween.Hash(
            "from", 0, "to", 1, "time", SelectionAnimationTime,
            "easeType", iTween.EaseType.easeOutCirc,
            "onUpdate", new Action<object>(value => {
                Mover.position = startPosition + (position - startPosition) * (Single) value;

                if (zoomActive) {
                    TargetZoom = startZoom + (finalZoom - startZoom) * (Single) value;
                }
            }),
            "oncomplete", new Action<object>(value => {
                Unlock();
                callback();
            })
        ));
    }
    
    // Camera controll Input
    public void Update() {
        SetCameraPosition();
        OnPositionChanged();

        if (IsLocked) {
            isPinching = false;
            isDragging = false;
        } else {
            // A pinch takes priority over the bounce-back, so TargetZoom can stay in the bounce
            // range while two fingers are down. After that, the next two branches pull it back and
            // block panning until it is in the normal range.
            if (Input.touchCount == 2) {
                isDragging = false;
                Zoom();
            } else if (TargetZoom > NormalZoomMax) {
                ReduceToNormalMaxZoom(); // falls nicht gezoomed wird befindet sich TargetZoom immer zwischen NormalMax&Min und BounceMax&Min -> wird in diesen Bereichen gezoomed wird die Zoomgrenze genutzt um out-bouncing zu simulieren
            } else if (TargetZoom < NormalZoomMin) {
                RaiseToNormalMinZoom();
            } else if (Input.touchCount == 1 && !OverUiElement()) {
                isPinching = false;
                Pan(Input.GetTouch(0).position);
            } else if (Input.GetMouseButton(0) && !OverUiElement()) {
                Pan(Input.mousePosition);
            } else {
                isPinching = false;
                isDragging = false;
            }
        }
    }

    public void LateUpdate(){
        ClampCameraMovement();

        // Stored after Update so that Pan sees the touch count of the previous frame.
        lastTouchCount = Input.touchCount;

        // Displacement per frame, not per second. Pan turns it into inertia when the finger lifts.
        camVelocity = Mover.position - camPosLastFrame;
        camPosLastFrame = Mover.position;
        
        OnPositionChanged();
    }

    public void ClampCameraMovement() {
        // Camerabounds werden relativ zur Zoomkoordinte angepasst, um "herauszoomen" aus der Szene zu simulieren; cameraBounds initial sollte in CameraMaxBounds liegen
        cameraBounds.width = CameraMaxBounds.width + (CameraMinBounds.width - CameraMaxBounds.width) * TargetZoom;
        cameraBounds.height = CameraMaxBounds.height + (CameraMinBounds.height - CameraMaxBounds.height) * TargetZoom;
       
        // x and y are the center, and y maps to world z, so the allowed area is x ± width/2 and z
        // ± height/2.
        Single minX = cameraBounds.x;
        Single minY = cameraBounds.y;
        Single rangeX = cameraBounds.width;
        Single rangeY = cameraBounds.height;
        Vector3 position = Mover.transform.position;

        Single halfRangeX = rangeX / 2;
        Single halfRangeY = rangeY / 2;

        // Tested against the half range but clamped to 0.499 of the range, so a clamped position
        // lies just inside. For width 70 the test uses ±35 and the clamp ±34.93.
        if ((position.x < minX - halfRangeX || position.x > minX + halfRangeX)
            || (position.z < minY - halfRangeY || position.z > minY + halfRangeY)) {
            // Verhindert, dass die Kamera etwaigen Drag-Input überschreibt; kommt ansonsten zustande wenn während des slides der Finger entlang der Grenze des erlaubten Bewegungsraumes bewegt wird (oder uU der dragStart-Punkt biased wird sodass man neuen slide starten kann nach position:end of last one
            isDragging = false;

            StopCoroutine("InertiaMove");
        }

        Mover.transform.position = new Vector3(
            Mathf.Clamp(position.x, minX - rangeX * 0.499f, minX + rangeX * 0.499f),
            0, // Kameraposition bleibt auf y=0
            Mathf.Clamp(position.z, minY - rangeY * 0.499f, minY + rangeY * 0.499f));
    }

    // Zeichnet in der Szene Mover und cameraBounds
    public void OnDrawGizmosSelected() {
        Gizmos.color = Color.red;
        CameraMaxBounds.DrawGizmoRect();

        Gizmos.color = Color.green;
        cameraBounds.DrawGizmoRect();

        Gizmos.color = Color.blue;
        CameraMinBounds.DrawGizmoRect();
    }

    public void FocusOn(Transform buildingLabelTarget, Action callback) {
        Vector3 worldPosition = buildingLabelTarget.transform.position;
        worldPosition += FocusOnBuildingPositionOffset;

        Vector3 startPosition = Mover.transform.position;
        Vector3 end = new Vector3(worldPosition.x, 0, worldPosition.z);

        if (Vector3.Distance(end, startPosition) < AutoFocusMinDistance) {
            callback();
            return;
        }
        
        StartCoroutine(FlyToDestinationSmooth(startPosition, end, callback));
    }

    private static Single GetDistanceBetweenTrackedTouches() {
        Single distance;
        Touch finger0 = Input.GetTouch(0);
        distance = Vector2.Distance(finger0.position, Input.GetTouch(1).position);
        // The result is in centimeters and is kept above zero by the 0.0001 px floor. 300 px at 60
        // px per cm give 5 cm.
        return (Mathf.Max(0.0001f, distance)) / DeviceSettings.ScreenPixelsPerCm;
    }


    /// <summary>
    /// Update calls this only while below the limit, so the last step may land a little past it.
    /// With NormalZoomMin 0, -0.01 plus a step of 0.033 ends at 0.023.
    /// </summary>
    private void RaiseToNormalMinZoom() {
        if (TargetZoom < NormalZoomMin) {
            TargetZoom += Time.deltaTime * CameraBounceSpeed;
        } else {
            TargetZoom = NormalZoomMin;
        }
    }

    private void ReduceToNormalMaxZoom() {
        if (TargetZoom > NormalZoomMax) {
            TargetZoom -= Time.deltaTime * CameraBounceSpeed;
        } else {
            TargetZoom = NormalZoomMax;
        }
    }

    private Boolean OverUiElement() {
        return UiExtensions.IsPointerOverUiObject();
    }

    /// <summary>
    /// dragStart stays fixed during a drag. Once Mover has moved by the delta, the same screen
    /// point hits dragStart again, so each delta is only the finger movement since the last frame.
    /// </summary>
    private void Pan(Vector2 inputPosition) {
        if (isDragging) {
            curCamVelocity = Vector3.zero;
            Vector3 deltaPosition = GetWorldPosition(inputPosition) - dragStart;
            deltaPosition.y = 0; // Sicherheitshalber; damit pitch der Kamera nicht geändert wird (nicht notwendig wenn vom mover.position = ... soll)

            if (deltaPosition.magnitude < 0.05f) {
                return;
            }

            // Ignores the first frame after a pinch, when the remaining finger would make the
            // camera jump.
            if (lastTouchCount == 2) {
                deltaPosition = Vector3.zero;
            }

            Mover.position -= deltaPosition;
        } else {
            isDragging = true;
            dragStart = GetWorldPosition(inputPosition);
        }

        // Setzt Velocity basierend auf letztem Vektor um Sliden zu simulieren
        if (Input.touchCount == 1) // Fängt erste Bewegung ab die die Finger von ZoomIn kommt
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                isDragging = false;
                curCamVelocity = camVelocity;
            }
        }
    }

    /// <summary>
    /// The first call only records distances. Later calls lower TargetZoom by half the change in
    /// cm, so spreading the fingers by 2 cm lowers it by 1.
    /// </summary>
    private void Zoom() {
        // Hilfsvariablen für pinchZoom berechnen
        if (!isPinching) {
            firstDistance = GetDistanceBetweenTrackedTouches();
            previousDistance = firstDistance;
            
            if (Mathf.Abs(GetDistanceBetweenTrackedTouches() - firstDistance) >= MinimumScaleDistanceToRecognize) {
                pinchDeltaScale = 0;
                intialDistance = GetDistanceBetweenTrackedTouches();
                previousDistance = intialDistance;
            }

            isPinching = true;
        } else {
            Single currentDistance = GetDistanceBetweenTrackedTouches();

            pinchDeltaScale = currentDistance - previousDistance;
            previousDistance = currentDistance;

            // Skaliert Zoomgeschwindigkeit mit Geschwindigkeit des Pinches/der Distanzänderung
            TargetZoom -= pinchDeltaScale*0.5f;

            // Im gezoomten Zustand werden BounceZoomMin&Max verwendet um etwas out-bouncing des Bildes zu ermöglichen
            TargetZoom = Mathf.Clamp(TargetZoom, BounceZoomMin, BounceZoomMax);
        }
    }

    private void SetCameraPosition() { // Position und ggf Bewegung der Kamera wird wird hier angepasst
        // Bewegt den Observer Character frei nach dem Lösen des Fingers
        if (curCamVelocity.magnitude > 0.01f &&
            !isDragging &&
            !isPinching) {
            Mover.transform.position += (curCamVelocity);
            curCamVelocity = Vector3.Slerp(curCamVelocity, Vector3.zero, Time.deltaTime * Drag);
        }

        // Mathf.Lerp clamps the factor to 1, so at frame times of 10 ms or more currentZoom equals
        // TargetZoom at once.
        currentZoom = Mathf.Lerp(currentZoom, TargetZoom, Time.deltaTime * 100);

        OnZoomChanged();
        
        if (cam != null) {
            cam.transform.localPosition = new Vector3(CamPosX.Evaluate(currentZoom), CamPosY.Evaluate(currentZoom), CamPosZ.Evaluate(currentZoom));
            cam.transform.localRotation = Quaternion.Euler(new Vector3(CamRotX.Evaluate(currentZoom), 0, 0));
            cam.fieldOfView = CamFov.Evaluate(currentZoom);
        }
    }

    /// <summary>
    /// Setzt die aktuellen x und y Koordinaten der Mouse und casten von da aus einen ray in die scene der mit dem plane kollidieren soll um einen Punkt auf dem plane zu berechnen
    /// </summary>
    /// <param name="screenPosition"></param>
    /// <returns></returns>
    private Vector3 GetWorldPosition(Vector2 screenPosition) {
        // Unsicherheiten zur weiterenutzung
        if (cam == null) {
            return dragStart;
        }

        Ray mousePos = cam.ScreenPointToRay(screenPosition);
        RaycastHit hit;
        // Runs ray at array of colliders and hits if one is triggered
        if (Physics.Raycast(mousePos, out hit, Mathf.Infinity, CameraControlLayer)) {
            return hit.point;
        }

        return dragStart;
    }

    private System.Collections.IEnumerator FlyToDestinationSmooth(Vector3 start, Vector3 target, Action onComplete) {
        yield return new WaitForSeconds(1f);

        Single timer = 0;
        while (timer < 1) {
            yield return new WaitForEndOfFrame();
            timer += Time.deltaTime;
            Single lerpVal = EaseHermite(0, 1, timer); // Mit Interpolation welche an den Enden keine Sprünge hat und in der mitte variabel ist
            Vector3 pos = Vector3.Lerp(start, target, lerpVal);

            Mover.position = pos;
        }

        onComplete();
    }

    /// <summary>
    /// Smoothstep 3v² − 2v³, flat at both ends. v = 0.25 gives 0.15625 and v = 0.5 gives 0.5.
    /// </summary>
    private Single EaseHermite(Single start, Single end, Single value) {
        return Mathf.Lerp(start, end, value * value * (3.0f - 2.0f * value));
    }
}
