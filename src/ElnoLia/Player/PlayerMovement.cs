/*
 * Moves the player between left, middle and right lanes and a top or bottom level. Swipes set
 * target offsets for the character and camera, and each frame the character offset, camera offset
 * and camera tilt ease toward those targets. OnMove only writes the next* targets and resets the
 * progress timers. Update does the interpolation and commits positionX/positionY once the
 * character's timer passes 1. Start subscribes to swipes, loads the player model into the static
 * PlayerPrefabSt, then applies the saved skin and upgrade levels. Boost, turbo and magnet register
 * ScoreManager timers whose callbacks undo them, and ContinueAfterSaveMe reverses what PlayerDeath
 * hides.
 */
using ElnoLia.Track;
using UnityEngine;
using System.Collections;

namespace ElnoLia.Player
{
    public class PlayerMovement : MonoBehaviour {

        /// <summary>
        /// Set in Awake to the most recently awakened instance; SetActiveMagnet reaches the magnet
        /// object through it.
        /// </summary>
        public static PlayerMovement Instance;
        /// <summary>
        /// Static, so shared by every instance; ContinueAfterSaveMe sets it back to true after a
        /// revive.
        /// </summary>
        public static bool isAlive = false;
        /// <summary>
        /// Animator parameter hashes are computed once so calls skip string lookups. In
        /// SendSwipeToAnimator, SwipeLeft and SwipeRight are used as triggers and Bottom as a bool.
        /// </summary>
        public static readonly int SwipeLeftHash = Animator.StringToHash("SwipeLeft");
        public static readonly int SwipeRightHash = Animator.StringToHash("SwipeRight");
        public static readonly int BottomBoolHash = Animator.StringToHash("Bottom");
        public static readonly int TransitionRightToBot = Animator.StringToHash("RightToBot");
        public static readonly int BotRight = Animator.StringToHash("BotRight");
        public static Transform PlayerTransform;
        /// <summary>
        /// Component of the instantiated player model, assigned in Start after a one-frame delay
        /// and a second one after Instantiate. It is null until then, or for good if the resource
        /// is missing, which is why the visual methods test it first.
        /// </summary>
        public static PlayerPrefab PlayerPrefabSt;
        public static float Distance;
        public Animator CharacterAnimator;
        public Transform CharacterTransform;
        public Transform CameraMovementTransform;
        public Transform CameraTransform;
        public Transform CameraShakerTransform;

        [Header("SKINS")]
        public Mesh[] SkinsMeshes;
        public Material[] SkinsMaterials;

        /// <summary>
        /// Target lane chosen by swipes; positionX only catches up to it when the character lerp
        /// finishes in Update.
        /// </summary>
        private PlayerPositionX nextPositionX;
        /// <summary>
        /// Records each frame whether the character's lane/level lerp is still running, that is
        /// timeCharPos &lt;= 1.
        /// </summary>
        private bool CanRay;
        /// <summary>
        /// While true, Update adds random jitter to the camera shaker's rotation; both speed
        /// power-ups set it and StopSpeed clears it.
        /// </summary>
        private bool shake;
        /// <summary>
        /// Progress of the character offset, camera offset and camera tilt lerps. OnMove resets
        /// them to 0, and Update stops advancing each one once it passes 1.
        /// </summary>
        private float timeCharPos;
        private float timeCameraPos;
        private float timeCameraRot;
        private Vector3 initialPoint;
        private Camera _camera;
        private Coroutine changeFovCoroutine;
        private MagnetCollision magnet;

        /// <summary>
        /// X is the sideways step per lane, multiplied by the lane enum's integer value. Y is the
        /// height used as +y for Top and -y for Bottom in OnMove.
        /// </summary>
        public Vector2 playerOffset = new Vector2(0.25f, 0.45f);
        /// <summary>
        /// Same scheme as playerOffset, applied to the camera rig instead of the character.
        /// </summary>
        public Vector2 cameraOffset = new Vector2(0.25f, 0.45f);

        /// <summary>
        /// Degrees of camera pitch: Up swipes aim for -CameraRotation around X, Down swipes for
        /// +CameraRotation.
        /// </summary>
        public float CameraRotation = 20;
        public PlayerPositionX positionX = PlayerPositionX.Mid;
        public PlayerPositionY positionY = PlayerPositionY.Bot;
        public float ShakeIntensity = 0.01f;
        /// <summary>
        /// Targets and durations used by ChangeFOV; BoostFOV is the FOV reached while boost or
        /// turbo is active.
        /// </summary>
        public float DefaultFOV = 60;
        public float BoostFOV = 40;
        public float FOVChangeTime = 0.5f;
        public float FOVChangeBackTime = 0.3f;
        /// <summary>
        /// Radius around the character within which wall colliders are switched off after a revive.
        /// </summary>
        public float RadiusForDestroy = 2f;

        /// <summary>
        /// Current and target offsets for the character and the camera. The -0.3 initial y is
        /// overwritten in Start from the offset fields.
        /// </summary>
        private PlayerPositionY nextPositionY = PlayerPositionY.Bot;
        private Vector2 distance = new Vector2(0, -0.3f);
        private Vector2 nextDistance = new Vector2(0, -0.3f);
        private Vector2 cameraDistance = new Vector2(0, -0.3f);
        private Vector2 cameraNextDistance = new Vector2(0, -0.3f);
        private Quaternion newRotation = Quaternion.identity;
        private Vector3 tempV3;
        private void Awake()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
            // Unsubscribes from the static Swipe event so it stops calling into a destroyed
            // object.
            MiniGestureRecognizer.Swipe -= OnMove;
        }

        /// <summary>
        /// Runs as a coroutine. The first yield postpones loading the model by one frame after the
        /// camera and offsets are set. A second yield waits a frame after Instantiate before the
        /// model is parented.
        /// </summary>
        private IEnumerator Start () {

            MiniGestureRecognizer.Swipe += OnMove;

            initialPoint = transform.position;
		
            // Character and camera begin at the bottom level, hence the negated y offsets.
            distance.y = -playerOffset.y;
            nextDistance.y = -playerOffset.y;
            cameraDistance.y = -cameraOffset.y;
            cameraNextDistance.y = -cameraOffset.y;

            GameVariables.CanMove = true;
            _camera = Camera.main;
            // The FOV lerps later read and write this cached main camera.
            _camera.fieldOfView = DefaultFOV;

            yield return null;

            // If the resource is missing, PlayerPrefabSt stays null and the model-dependent calls
            // below skip their work.
            GameObject g = Resources.Load("PlayerSkins/Player1") as GameObject;

            if(g != null)
            {
                g = Instantiate(g);
                yield return null;
                g.transform.SetParent(CharacterTransform);
                g.transform.localPosition = Vector3.zero;
                PlayerPrefabSt = g.GetComponent<PlayerPrefab>();
                // The shield starts hidden, and GameVariables.Shield is set to false.
                SetActiveShield(false);
            }

            // The skin is applied only after the model exists, since ApplySkin writes into
            // PlayerPrefabSt.Mesh.
            SetPowersUpgrades();
            ApplySkin();
        }

        private void ApplySkin()
        {
            int skinIndex = PlayerPrefsElite.GetInt(Prefs.UsedSkin);
            // Example: saved skin 7 uses mesh 7 / 3 = 2 and material 7; an out-of-range 12 is
            // clamped to 8.
            skinIndex = Mathf.Clamp(skinIndex, 0, 8);
            if (PlayerPrefabSt != null)
            {
                int meshIndex = skinIndex / 3;
                PlayerPrefabSt.Mesh.sharedMesh = SkinsMeshes[meshIndex];
                PlayerPrefabSt.Mesh.material = SkinsMaterials[skinIndex];
            }
        }
        private void SetPowersUpgrades()
        {
            // Each power-up's saved level is stored under BoostUpPre plus "0", "1" or "2". It is
            // clamped to 0–5 and used to index its duration table, so each table needs six
            // entries. Example: turbo level 3 sets TurboTime to TurboTimes[3].
            int lvlupTurbo = PlayerPrefsElite.GetInt(Prefs.BoostUpPre + "0");
            lvlupTurbo = Mathf.Clamp(lvlupTurbo, 0, 5);
            GameVariables.TurboTime = GameVariables.TurboTimes[lvlupTurbo];

            int lvlupBoost = PlayerPrefsElite.GetInt(Prefs.BoostUpPre + "1");
            lvlupBoost = Mathf.Clamp(lvlupBoost, 0, 5);
            GameVariables.BoostTime = GameVariables.BoostTimes[lvlupBoost];

            int lvlupMagnet = PlayerPrefsElite.GetInt(Prefs.BoostUpPre + "2");
            lvlupMagnet = Mathf.Clamp(lvlupMagnet, 0, 5);
            GameVariables.MagnetTime = GameVariables.MagnetTimes[lvlupMagnet];

        }

        private void Update () {

            // Nothing moves, speeds up or shakes while movement is disabled or the track is
            // stopped.
            if(!GameVariables.CanMove || !TrackPart.IsMoving)return;

            // Track speed rises continuously: with SpeedIncreaseFactor 1 this passes a total of
            // 0.005 per second of play to AddToSpeed, split across frames.
            TrackPart.AddToSpeed(Time.deltaTime * GameVariables.SpeedIncreaseFactor * 0.005f);

            // The assignment sits inside the condition, so CanRay stores whether the character
            // lerp is still in progress.
            if(CanRay = (timeCharPos <= 1))
            {
                timeCharPos += Time.deltaTime * GameVariables.CharacterSpeed * 0.3f;
                // Each frame lerps from the current offset rather than the start, so the motion
                // eases out. X uses twice the progress and so reaches its target when timeCharPos
                // hits 0.5, while y takes the full 0 to 1. Example: at timeCharPos 0.25, x closes
                // half of the remaining gap that frame.
                distance.x = Mathf.Lerp(distance.x, nextDistance.x, timeCharPos*2f);
                distance.y = Mathf.Lerp(distance.y, nextDistance.y, timeCharPos);
                tempV3 = distance;
                // The character always sits at z 0 in its parent.
                tempV3.z = 0;
                CharacterTransform.localPosition = tempV3;
            }
            else
            {
                // Lane and level are committed only after the lerp ends, so BouncePower and the
                // Up/Down checks in OnMove see the old values until then.
                positionX = nextPositionX;
                positionY = nextPositionY;
            }

            if (timeCameraPos <= 1)
            {
                // The 0.2 factor, against 0.3 for the character, makes the camera arrive later
                // when CameraSpeed equals CharacterSpeed.
                timeCameraPos += Time.deltaTime * GameVariables.CameraSpeed * 0.2f;
                cameraDistance.x = Mathf.Lerp(cameraDistance.x, cameraNextDistance.x, timeCameraPos);
                cameraDistance.y = Mathf.Lerp(cameraDistance.y, cameraNextDistance.y, timeCameraPos);
                tempV3 = cameraDistance;
                // Keeps the camera rig's own z depth, so only x and y follow the target.
                tempV3.z = CameraMovementTransform.localPosition.z;
                CameraMovementTransform.localPosition = tempV3;
            }

            if (timeCameraRot <= 1f)
            {
                timeCameraRot += Time.deltaTime * GameVariables.CameraRotSpeed;
                // The tilt uses the same ease-out scheme, interpolating from the current rotation
                // toward newRotation.
                Quaternion lerp = Quaternion.Lerp(CameraTransform.rotation, newRotation, timeCameraRot);
                // A NaN result is skipped, so the camera keeps its last valid rotation.
                if (!float.IsNaN(lerp.x))
                {
                    CameraTransform.rotation = lerp;
                }
            }
            // Rebuilt from identity every frame, so turning shake off snaps the shaker back to no
            // rotation.
            Quaternion q = Quaternion.identity;
            if (shake)
            {
                // Each component moves by up to ±ShakeIntensity × 0.1, which is ±0.001 with the
                // default intensity.
                q = new Quaternion(q.x + Random.Range(-ShakeIntensity, ShakeIntensity)*0.1f,
                    q.y + Random.Range(-ShakeIntensity, ShakeIntensity) * 0.1f,
                    q.z + Random.Range(-ShakeIntensity, ShakeIntensity) * 0.1f,
                    q.w + Random.Range(-ShakeIntensity, ShakeIntensity) * 0.1f);
            }
            CameraShakerTransform.rotation = q;
        }

        /// <summary>
        /// Only writes targets and restarts timers; Update performs the motion. Vertical swipes
        /// also set changeX so they run the shared reset path below.
        /// </summary>
        public void OnMove(SwipeDirection swipe)
        {
            bool changeX = false;
            bool changeY = false;
            switch (swipe)
            {
                case SwipeDirection.Up:
                    // Accepted unless both the committed and the pending level are already Top, so
                    // an Up during a Down transition reverses it.
                    if (positionY != PlayerPositionY.Top || nextPositionY != PlayerPositionY.Top)
                    {
                        nextPositionY = PlayerPositionY.Top;
                        nextDistance.y = playerOffset.y;
                        cameraNextDistance.y = cameraOffset.y;
                        newRotation = Quaternion.Euler(-CameraRotation, 0, 0);
                        SoundManager.PlaySound(Sounds.SwipeUD);
                        changeX = true;
                        changeY = true;
                    }
                    break;
                case SwipeDirection.Down:
                    if (positionY != PlayerPositionY.Bot || nextPositionY != PlayerPositionY.Bot)
                    {
                        nextPositionY = PlayerPositionY.Bot;
                        newRotation = Quaternion.Euler(CameraRotation, 0, 0);
                        nextDistance.y = playerOffset.y*-1;
                        cameraNextDistance.y = cameraOffset.y*-1;
                        SoundManager.PlaySound(Sounds.SwipeUD);
                        changeX = true;
                        changeY = true;
                    }
                    break;
                case SwipeDirection.Right:
                    // Compares against the pending lane, so two quick Right swipes from Left go
                    // Left→Mid→Right before Update commits anything.
                    if (nextPositionX != PlayerPositionX.Right)
                    {
                        if (nextPositionX == PlayerPositionX.Left)
                        {
                            nextPositionX = PlayerPositionX.Mid;
                        }
                        else
                        {
                            nextPositionX = PlayerPositionX.Right;
                        }
                        // The lane offset is the lane's integer value times the step; the
                        // character and camera targets change together.
                        nextDistance.x = playerOffset.x * (int)nextPositionX;
                        cameraNextDistance.x = cameraOffset.x * (int)nextPositionX;
                        SoundManager.PlaySound(Sounds.SwipeLR);
                        changeX = true;
                    }
                    break;
                case SwipeDirection.Left:
                    if (nextPositionX != PlayerPositionX.Left)
                    {
                        if (nextPositionX == PlayerPositionX.Right)
                        {
                            nextPositionX = PlayerPositionX.Mid;
                        }
                        else
                        {
                            nextPositionX = PlayerPositionX.Left;
                        }
                        nextDistance.x = playerOffset.x * (int)nextPositionX;
                        cameraNextDistance.x = cameraOffset.x * (int)nextPositionX;
                        SoundManager.PlaySound(Sounds.SwipeLR);
                        changeX = true;
                    }
                    break;
            }
            // Any accepted swipe restarts both position lerps from 0; the tilt lerp restarts only
            // for Up/Down.
            if (changeX)
            {
                timeCharPos = 0;
                timeCameraPos = 0;
                if (changeY)
                {
                    timeCameraRot = 0;
                }
                SendSwipeToAnimator(swipe);
            }
        }

        public void BouncePower()
        {
            // Flips the level based on the committed positionY, so mid-transition it uses the
            // level being left.
            if (positionY == PlayerPositionY.Top)
            {
                OnMove(SwipeDirection.Down);
                return;
            }
            OnMove(SwipeDirection.Up);
        }
        public void BoostPower()
        {
            // Ignored during turbo, so boost cannot replace turbo's speed or FOV change.
            if (GameVariables.TurboMode) return;
            // Stops any FOV lerp still running so two coroutines don't write fieldOfView at once.
            if (changeFovCoroutine != null)
                StopCoroutine(changeFovCoroutine);
            // ScoreManager calls StopBoost when BoostTime runs out.
            ScoreManager.Instance.StartNewPowerUpTimer(PowerUpType.Boost, GameVariables.BoostTime, StopBoost);
            SoundManager.PlaySound(Sounds.Boost, true, true);
            GameVariables.Boost = true;
            shake = true;
            TrackPart.AdditionalSpeed = GameVariables.BoostSpeed;
            Environment.ChangeParticleSpeed();
            changeFovCoroutine = StartCoroutine(ChangeFOV(false));

        }

        private IEnumerator ChangeFOV(bool def)
        {
            // When def is true, the lerp goes back to DefaultFOV over FOVChangeBackTime. When def
            // is false, it goes to BoostFOV over FOVChangeTime.
            float f = def ? DefaultFOV : BoostFOV;
            float time = def ? FOVChangeBackTime : FOVChangeTime;
            float t = 0;
            // Starts from the current FOV, so an interrupted change continues from where it
            // stopped instead of jumping.
            float temp = _camera.fieldOfView;

            while (t <= time)
            {
                _camera.fieldOfView = Mathf.Lerp(temp, f, t / time);
                t += Time.deltaTime;
                // Steps once per frame; elapsed time comes from Time.deltaTime.
                yield return new WaitForEndOfFrame();
            }
            
        }

        /// <summary>
        /// Timer callback for boost; it shares the rest of the teardown with turbo through
        /// StopSpeed.
        /// </summary>
        public void StopBoost()
        {
            ScoreManager.Instance.StopPowerUp(PowerUpType.Boost);
            SoundManager.StopCertainSound(Sounds.Boost);
            GameVariables.Boost = false;
            StopSpeed();
        }

        /// <summary>
        /// Unlike BoostPower it has no early return, and it sets TurboMode, which makes later
        /// BoostPower calls do nothing.
        /// </summary>
        public void TurboPower()
        {
            if (changeFovCoroutine != null)
                StopCoroutine(changeFovCoroutine);
            ScoreManager.Instance.StartNewPowerUpTimer(PowerUpType.Turbo, GameVariables.TurboTime, StopTurbo);
            // Stopping first makes the turbo sound restart when turbo is triggered again while
            // already active.
            SoundManager.StopCertainSound(Sounds.Turbo);
            SoundManager.PlaySound(Sounds.Turbo, true, true);
            // Turbo also raises the shield, setting GameVariables.Shield to true until StopSpeed
            // clears it.
            SetActiveShield(true);
            GameVariables.TurboMode = true;
            shake = true;
            TrackPart.AdditionalSpeed = GameVariables.TurboSpeed;
            Environment.ChangeParticleSpeed();
            changeFovCoroutine = StartCoroutine(ChangeFOV(false));
        }

        private void StopTurbo()
        {
            GameVariables.TurboMode = false;
            SoundManager.StopCertainSound(Sounds.Turbo);
            StopSpeed();
        }

        /// <summary>
        /// Shared teardown: the FOV eases back to default, track speed is restored, and shake and
        /// shield are switched off.
        /// </summary>
        private void StopSpeed()
        {
            changeFovCoroutine = StartCoroutine(ChangeFOV(true));
            TrackPart.RestoreSpeed();
            Environment.ChangeParticleSpeed();
            shake = false;
            SetActiveShield(false);
        }

        public void StartMagnet()
        {
            // The magnet object is created on first use and reused afterwards. It is a child of
            // this object with a 1.3-unit cube collider on the Magnet layer.
            if (magnet == null)
            {
                GameObject obj = new GameObject("Magnet");
                obj.layer = Layers.Magnet;
                obj.transform.SetParent(transform);
                obj.transform.localPosition = Vector3.zero;
                magnet = obj.AddComponent<MagnetCollision>();
                BoxCollider bc = obj.AddComponent<BoxCollider>();
                bc.size = Vector3.one * 1.3f;
            }
            // StopMagnet runs when MagnetTime ends.
            ScoreManager.Instance.StartNewPowerUpTimer(PowerUpType.Magnet, GameVariables.MagnetTime, StopMagnet);
            SetActiveMagnet(true);
        }

        private void StopMagnet()
        {
            SetActiveMagnet(false);
        }

        private void SendSwipeToAnimator(SwipeDirection swipe)
        {
            // Uses the model's animator, not CharacterAnimator, so nothing happens before the
            // model loads.
            if (PlayerPrefabSt != null && PlayerPrefabSt.Animator)
            {
                Animator anim = PlayerPrefabSt.Animator;
                switch (swipe)
                {
                    case SwipeDirection.Left:
                        anim.SetTrigger(SwipeLeftHash);
                        break;
                    case SwipeDirection.Right:
                        anim.SetTrigger(SwipeRightHash);
                        break;
                    case SwipeDirection.Up:
                        anim.SetBool(BottomBoolHash, false);
                        break;
                    case SwipeDirection.Down:
                        anim.SetBool(BottomBoolHash, true);
                        break;
                }
            }
        }

        /// <summary>
        /// GameVariables.Shield is updated even when no model or shield object exists.
        /// </summary>
        public static void SetActiveShield(bool active)
        {
            if(PlayerPrefabSt!=null && PlayerPrefabSt.Shield != null)
            {
                PlayerPrefabSt.Shield.SetActive(active);
            }
            GameVariables.Shield = active;   
        }

        /// <summary>
        /// Toggles both the magnet collider object and the model's magnet particles, skipping
        /// whichever is absent.
        /// </summary>
        public static void SetActiveMagnet(bool active)
        {
            if (Instance != null && Instance.magnet != null)
            {
                Instance.magnet.gameObject.SetActive(active);
            }
            if (PlayerPrefabSt != null && PlayerPrefabSt.MagnetParticles!=null)
            {
                PlayerPrefabSt.MagnetParticles.SetActive(active);
            }
        }

        public void CollectCoins()
        {
            if (PlayerPrefabSt != null)
            {
                // Switching the object off and on re-enables it each time, so effects that start
                // on enable play again for every coin.
                PlayerPrefabSt.PickUpCoin.SetActive(false);
                PlayerPrefabSt.PickUpCoin.SetActive(true);
            }
        }

        public void PlayDeath()
        {
            if (PlayerPrefabSt != null)
            {
                // Hides the model and freezes its animation while the death particles play.
                PlayerPrefabSt.Mesh.enabled = false;
                PlayerPrefabSt.DeathParticles.SetActive(true);
                PlayerPrefabSt.Animator.enabled = false;
                SetActiveMagnet(false);
            }
            // The saved death count goes up on each call. It is submitted to the leaderboard only
            // while the game service is connected, so deaths while offline are still counted
            // locally.
            int totalDeath = PlayerPrefsElite.GetInt(Prefs.TotalDeath);
            PlayerPrefsElite.SetInt(Prefs.TotalDeath, totalDeath + 1);
            if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
            {
                UM_GameServiceManager.Instance.SubmitScore(LeaderBoards.Death, totalDeath + 1);
            }
        }

        public void ContinueAfterSaveMe()
        {
            if (PlayerPrefabSt != null)
            {
                PlayerPrefabSt.DeathParticles.SetActive(false);
                PlayerPrefabSt.Mesh.enabled = true;
                PlayerPrefabSt.Animator.enabled = true;
            }
            isAlive = true;
            // Clears walls within RadiusForDestroy of the character, then resets the lane and
            // level.
            StartCoroutine(HideObstacles());
        }
        IEnumerator HideObstacles()
        {
            // Bit mask with only the Wall layer set.
            LayerMask mask = (1 << Layers.Wall);
            Collider[] colliders = Physics.OverlapSphere(CharacterTransform.position, RadiusForDestroy, mask);
            if (colliders != null)
            {
                foreach (Collider col in colliders)
                {
                    // One wall is switched off per frame.
                    TurnOffGameObject(col.gameObject);
                    yield return new WaitForEndOfFrame();
                }
            }
            yield return new WaitForEndOfFrame();

            CharacterTransform.gameObject.SetActive(true);
            // Current and next values are set equal, so Update's lerps have nothing left to move
            // and the reset to middle lane, bottom level is immediate.
            distance.x = nextDistance.x = playerOffset.x * (int)(PlayerPositionX.Mid);
            distance.y = nextDistance.y = playerOffset.y * (int)(PlayerPositionY.Bot);
            positionX = nextPositionX = PlayerPositionX.Mid;
            positionY = nextPositionY = PlayerPositionY.Bot;
            cameraDistance.y = cameraOffset.y * (int)PlayerPositionY.Bot;
            cameraNextDistance.y = cameraOffset.y * (int)PlayerPositionY.Bot;
            cameraDistance.x = cameraOffset.x * (int)nextPositionX;
            cameraNextDistance.x = cameraOffset.x * (int)nextPositionX;
            // Sets the animator's Bottom bool to match the bottom level.
            SendSwipeToAnimator(SwipeDirection.Down);

            CharacterTransform.localPosition = new Vector3(distance.x, distance.y, 0);
            CameraMovementTransform.localPosition = new Vector3(cameraDistance.x, cameraDistance.y, CameraMovementTransform.localPosition.z);
        }

        void TurnOffGameObject(GameObject go)
        {
            // The search starts at the hit collider's object and walks up the parents, so
            // colliders on child objects still find their ElementPrefab.
            ElementPrefab m = go.GetComponentInParent<ElementPrefab>();
            if (m)
            {
                m.SetActive(false);
            }
        }
    }

}
