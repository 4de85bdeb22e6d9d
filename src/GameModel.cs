/*
 * Drives the player of an endless runner in Unity. During the GAME_PLAY screen, each Update moves
 * the player forward, raises speed and score, eases height toward ground found by downward
 * raycasts from PlayerSensors, and steers the graphics sideways from device tilt. Swipes, or keys
 * in the editor, go through ActionForSwipe, which starts iTween jumps or the bird flight. iTween
 * onComplete callbacks such as MaxHeightReached and RotationCompleted clear the NoGravity and
 * I_m_Rotating flags that Update reads. PlayerCollided switches on a collider's tag to handle
 * death, turns, segment spawning, pickups, teleport paths and tutorial pauses, and StartGame and
 * StopGame reset the shared state between runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ScreenList = GUIModel.ScreenList;

/// <summary>
/// CurrentState holds one of these. DIED blocks movement, scoring and jumping, is set by a lethal
/// hit in PlayerCollided, and is put back to ONGROUND by StartGame.
/// </summary>
public enum PlAYER_STATE
{
    ONAIR, ONGROUND, DIED
}


public class GameModel : MonoBehaviour
{


    private static GameModel uniqueInstance;
    public GameObject PlayerGraphics;
    public GameObject FakeGraphics;
    public GameObject PlayerCollidorObject;
    public ParticleSystem JetEngine;
    public ParticleSystem SkateSparking;
    /// <summary>
    /// Origins of the downward rays; GetDistanceFromGround and GetExpectedYPosition both use the
    /// nearest hit among them.
    /// </summary>
    public Transform[] PlayerSensors;
    /// <summary>
    /// Moved onto the collider object's position every gameplay frame, so the sensors follow the
    /// player.
    /// </summary>
    public Transform SensorsPosition;
    public Transform PlayerCenter;
    public LayerMask myLayerMask;
    public Transform RayCastHitChecker;
    public PlAYER_STATE CurrentState;
    /// <summary>
    /// Forward speed in units per second, clamped each frame between PlayerMinSpeed and
    /// PlayerMaxSpeed.
    /// </summary>
    public float PlayerSpeed;

    public GameObject ScaterBoardAudioLoopAudio;
    public GameObject HitTheRoadAudio;
    public GameObject CoinHitAudio;
    public GameObject BackgrounMusic;
    public GameObject SwipeAudio;
    public GameObject CharacterHitAudio;
    public GameObject TurningLeftRightAudio;
    public GameObject MagicContinuous;
    public GameObject MagicHit;
    public GameObject MagnetContinuousMusic;
    /// <summary>
    /// Time.time when the magnet power ends: set to now plus 20 on a Magnet hit, and to now by
    /// StopGame.
    /// </summary>
    public float MagnetPowerFinishTime;
    public GameObject PlayerCamera;

    public Transform[] PlayerCameraPosition;

    /// <summary>
    /// True while a 90-degree turn tween runs; Update skips forward movement until
    /// RotationCompleted clears it.
    /// </summary>
    public bool I_m_Rotating;
    /// <summary>
    /// While true, Update stops easing the player toward ground height, so a jump, bird lift or
    /// teleport path tween is not pulled back down.
    /// </summary>
    public bool NoGravity;
    public List<GameObject> Segments;
    /// <summary>
    /// Armed by hitting a SwipeActivator trigger and cleared after each rotation; a turn needs it
    /// unless the player is flying or invincible.
    /// </summary>
    public bool SwipeActivated;
    /// <summary>
    /// Index into Segments; the live segment object is named "Segment" followed by this id.
    /// </summary>
    public int CurrentSegmentId;
 	public GameObject CarrotEffect;
    public GameObject SmallLightEmitEffect;
    /// <summary>
    /// Ground distance below which the player counts as skating. A jump is allowed up to 0.3 above
    /// it and a duck up to 1 above it.
    /// </summary>
    private float GroundHeightMax = 0.6f;
	public Material SkyBoxMaterial;
    public GameObject CaveBreakParticles;
    public GameObject CaveBreakAudio;
    public GameObject CaveBreakAfterEffectParticles;
    public GameObject CaveBreakAfterEffectAudio;

    /// <summary>
    /// Looks the segment up by name on every access, so it only works after the instantiated
    /// segment has been renamed to match CurrentSegmentId; if GameObject.Find returns null, the
    /// GetComponent call throws.
    /// </summary>
    public SegmentProperties CurrentSegmentProperties
    {

        get
        {
            return GameObject.Find("Segment"+CurrentSegmentId).GetComponent<SegmentProperties>();
        }

    }

    /// <summary>
    /// Raised by score thresholds in Update; a fresh StartGame puts it back to 20.
    /// </summary>
    private float PlayerMaxSpeed=20;
    private float PlayerMinSpeed=18;
    /// <summary>
    /// x is the left limit and y the right limit for the graphics' local x offset while steering.
    /// </summary>
    private Vector2 PathWidth= new Vector2(-3.6f, 3.6f);
    /// <summary>
    /// Last left or right swipe. It is compared with the segment's AvailableTurnDirection at a
    /// TurnActivator and reset to NONE after each rotation.
    /// </summary>
    public Direction UserSwipedDirection=Direction.NONE;


    public GameObject BirdGraphics;
    public GameObject PlayerHandposition;
    public GameObject BirdDefaultPosition;
    
    public bool flyingWithBird;
    /// <summary>
    /// Power meter from 0 to 100. It rises 3 per second while IsPowerIncreasing and falls 15 per
    /// second otherwise, so filling from 0 takes about 33 s and draining from 100 about 6.7 s.
    /// </summary>
    public float PowerProgressPercentage;

    /// <summary>
    /// ObjectiveTitle[i] pairs with ObjectivePoint[i], so the two arrays must stay the same length
    /// and order.
    /// </summary>
    public string[] ObjectiveTitle=new string[]{"Novice Skater","Adventurer","Sprinter","Treasure Hunter","Real Skater","Half Million club","Million Club"};
    public int[] ObjectivePoint = new int[]{5000,10000,50000,100000 ,200000,500000 ,1000000 };

    public GameObject BirdFlyAudio;

    public bool IsPowerIncreasing=true;

    public Material PlayerBodyMaterial;
    public Material PlayerBodyMaterialTransparent;
    public GameObject KidMesh;

    /// <summary>
    /// Until this Time.time, Obstacle hits are ignored and TurnActivators turn the player without a
    /// swipe.
    /// </summary>
    public float InvincibleUntil;

    /// <summary>
    /// Earliest Time.time for the next interstitial in StopGame; it starts at 30 and moves 120 s
    /// ahead after each show.
    /// </summary>
    public float NextInterstitialShowTime=30;


    /// <summary>
    /// Uses the cached instance, else one found in the scene, else a new GameObject named "Player"
    /// with the component added. The result is kept across scene loads. A created instance has none
    /// of the inspector references set.
    /// </summary>
    public static GameModel getInstance()
    {

        if (!uniqueInstance)
        {
            uniqueInstance = FindObjectOfType(typeof(GameModel)) as GameModel;
            if (!uniqueInstance)
            {
                GameObject container = new GameObject();
                container.name = "Player";
                uniqueInstance = container.AddComponent(typeof(GameModel)) as GameModel;
            }
            DontDestroyOnLoad(uniqueInstance);
        }
        return uniqueInstance;
    }


    /// <summary>
    /// Applies the skybox, then removes the splash object after 0.2 s.
    /// </summary>
    void Start()
    {
       
		RenderSettings.skybox=SkyBoxMaterial;
        DestroyObject(GameObject.Find("SplashContent"),0.2f);

    }

    


	
    /// <summary>
    /// onComplete of the teleport path tween: ends the jet effect and magic loop and gives gravity
    /// back to Update.
    /// </summary>
    void TeleportDriveComplete()
    {
        getInstance().JetEngine.enableEmission=false;
        getInstance().NoGravity = false;
        getInstance().MagicContinuous.audio.Stop();
        print("Path complete");
    }
    /// <summary>
    /// onComplete of the 2.8-unit jump tween; from the next frame Update eases the player back
    /// down.
    /// </summary>
    void MaxHeightReached()
    {
        NoGravity = false;

    }
    void ReachedGround()
    {
        CurrentState = PlAYER_STATE.ONGROUND;
    }

    /// <summary>
    /// Stops the "Jumping" tween and restores gravity. When flying with the bird, it also sends the
    /// bird back, resets the meter to 0 and refilling, and grants 3 s of invincibility. The
    /// transparent material shows that window and RemoveTransparency restores it after the same 3
    /// s.
    /// </summary>
    public void ActivateGravity()
    {

        
        // Normal jumps and the bird lift both use the tween name "Jumping", so this cancels either
        // one.
        iTween.StopByName("Jumping");
        NoGravity = false;
        print("Jump Stop");

        if (flyingWithBird)
        {
            PlayerGraphics.animation.CrossFadeQueued("Hung Down", 0.3f, QueueMode.PlayNow);
            PlayerGraphics.animation.CrossFadeQueued("Idle", 0.3f, QueueMode.CompleteOthers);
            iTween.MoveTo(BirdGraphics, iTween.Hash("name", "BirdIsLeavingMe","position", BirdDefaultPosition.transform.localPosition, "time", .2f, "easetype", iTween.EaseType.linear, "islocal", true, "onComplete", "BirdLeaveMe"));
            flyingWithBird = false;
            PowerProgressPercentage = 0;
            IsPowerIncreasing = true;

            KidMesh.renderer.material = PlayerBodyMaterialTransparent;
            StartCoroutine(RemoveTransparency(3.0f));
            InvincibleUntil = Time.time + 3.0f;
            
        }
    }


    /// <summary>
    /// Shared input path for touch swipes and the keyboard keys polled in Update.
    /// </summary>
    public void ActionForSwipe(Direction SwipeDirection)
    {


        switch (SwipeDirection)
        {
            case Direction.UP:

                // Jumps only when alive and the nearest ground is within 0.9 units (0.6 + 0.3):
                // 0.7 above passes, 1.2 does not.
                if (CurrentState != PlAYER_STATE.DIED && GetDistanceFromGround() < GroundHeightMax + .3f)
                {

                    SwipeAudio.audio.Play();
                    ScaterBoardAudioLoopAudio.audio.Stop();
                    SkateSparking.enableEmission = false;
                    PlayerGraphics.animation.CrossFadeQueued("Jump " + Random.Range(1, 3), 0.3f, QueueMode.PlayNow);
                    PlayerGraphics.animation.CrossFadeQueued("Idle", 0.3f, QueueMode.CompleteOthers);
                    // Gravity goes off first so Update's MoveUpdate does not fight the upward
                    // MoveAdd; MaxHeightReached turns it back on after 0.5 s.
                    NoGravity = true;
                    iTween.MoveAdd(gameObject, iTween.Hash("name", "Jumping", "y", 2.8f, "time", .5f, "easetype", iTween.EaseType.linear, "onComplete", "MaxHeightReached"));
                }
                    
                break;
            case Direction.DOWN:

                // Within 1.6 units of ground this is a duck. Higher up, or when dead, the else
                // branch cancels any jump or flight through ActivateGravity.
                if (CurrentState != PlAYER_STATE.DIED && GetDistanceFromGround() < GroundHeightMax + 1)
                {
                    
                    SwipeAudio.audio.Play();
                    PlayerGraphics.animation.CrossFadeQueued("Down 2", 0.3f, QueueMode.PlayNow);
                    PlayerGraphics.animation.CrossFadeQueued("Idle", 0.3f, QueueMode.CompleteOthers);
                }
                else
                {
                 

                    SwipeAudio.audio.Play();
                    ActivateGravity();
                    
                }

                break;

            case Direction.LEFT:

                // Only records the choice; the turn itself happens in PlayerCollided when a
                // TurnActivator is hit.
                UserSwipedDirection = Direction.LEFT;

                break;


            case Direction.RIGHT:
                
                UserSwipedDirection = Direction.RIGHT;

                break;

            case Direction.TAP:

                // Needs a full meter and no flight under way. Afterwards the meter drains, and
                // Update calls ActivateGravity when it reaches 0.
                if (!flyingWithBird && PowerProgressPercentage >= 100)
                {

                    BirdFlyAudio.audio.Play();
                    NoGravity = true;
                 	iTween.MoveTo(BirdGraphics, iTween.Hash("name", "BirdIsComingToPlayer", "position", PlayerHandposition.transform.localPosition, "time", .2f, "easetype", iTween.EaseType.linear, "islocal", true, "onComplete", "BirdReachedMe"));
                    
                    PlayerGraphics.animation.CrossFadeQueued("Hung Idle", 0.3f, QueueMode.PlayNow);
					// Has no onComplete, so NoGravity stays true until ActivateGravity ends the
					// flight.
					iTween.MoveAdd(gameObject, iTween.Hash("name", "Jumping", "y", 8.8f, "time", .5f, "easetype", iTween.EaseType.linear));
                    IsPowerIncreasing = false;
                }
                break;

            default:
                break;


        }



    }

    /// <summary>
    /// onComplete of both turn tweens; lets Update move the player forward again.
    /// </summary>
    void RotationCompleted()
    {

       
        I_m_Rotating = false;

    }


   

    /// <summary>
    /// Casts a 100-unit ray straight down from each sensor and returns the shortest hit distance.
    /// With no hit it returns float.MaxValue, so every near-ground comparison fails.
    /// </summary>
    float GetDistanceFromGround()
    {
        // Inverting the constant sets every layer bit except those in it, so the rays ignore those
        // layers.
        int Mask = 512;
        Mask = ~Mask;
        float NearestDistance = float.MaxValue;
        foreach (Transform RayCastPosition in PlayerSensors)
        {
            RaycastHit hit;
            Ray RayCast = new Ray(RayCastPosition.position, -Vector3.up);
            bool RayHit = Physics.Raycast(RayCast, out hit, 100, Mask);
            float distance = 0;
            if (RayHit)
            {
                distance = Vector3.Distance(RayCastPosition.position, hit.point);
                
            }
            if (RayHit && distance < NearestDistance)
            {
                NearestDistance = distance;
            }
        }
        
        return NearestDistance;
    }
    void OnDrawGizmos()
    {
    }


    /// <summary>
    /// Same rays as GetDistanceFromGround, but returns the world y of the nearest hit point, or 0
    /// when no sensor hits.
    /// </summary>
    float GetExpectedYPosition()
    {
        int Mask = 512;
        Mask = ~Mask;
        float NearestDistance = float.MaxValue;
        float YPosition =0;
        foreach (Transform RayCastPosition in PlayerSensors)
        {
            RaycastHit hit;
            Ray RayCast = new Ray(RayCastPosition.position, -Vector3.up);
            bool RayHit = Physics.Raycast(RayCast, out hit, 100, Mask);
            float distance = 0;
            if (RayHit)
            {
                distance = Vector3.Distance(RayCastPosition.position, hit.point);

            }
            if (RayHit && distance < NearestDistance)
            {
                NearestDistance = distance;
                YPosition = hit.point.y;
            }
        }

        return YPosition;
    }
    void Update()
    {
        switch (GUIModel.getInstance().CurrentScreen)
        {
            case ScreenList.INTRODUCTION:

                break;

            case ScreenList.GAME_PLAY:

                // At 3 per second the meter is full after about 33 s; clamping keeps coin bonuses
                // from pushing it past 100.
                if (IsPowerIncreasing)
                {
                    PowerProgressPercentage += Time.deltaTime * 3;
                    PowerProgressPercentage = Mathf.Clamp(PowerProgressPercentage, 0, 100);
                }
                else
                {

                    PowerProgressPercentage -= Time.deltaTime * 15;
                    PowerProgressPercentage = Mathf.Clamp(PowerProgressPercentage, 0, 100);
                }

                // Ends the bird flight on its own once the draining meter is empty.
                if (PowerProgressPercentage <= 0 && flyingWithBird)
                {
                	ActivateGravity();
                }


                SensorsPosition.transform.position = PlayerCollidorObject.transform.position;

                if (CurrentState != PlAYER_STATE.DIED)
                {
                    // Adds 100 points per second alive: a 60-second run gives 6000 before coins.
                    GameHistory.getInstance().CurrentScore += Time.deltaTime * 100;

                    if (!I_m_Rotating)
                    {
                        // Speed grows 0.2 per second, so from 18 it reaches the base cap of 20 in
                        // 10 s. The threshold checks run in order and the last one that passes
                        // wins: a score of 120000 sets the cap to 23.
                        gameObject.transform.Translate(Vector3.forward * Time.deltaTime * PlayerSpeed);
                        PlayerSpeed += Time.deltaTime * .2f;
                        PlayerSpeed = Mathf.Clamp(PlayerSpeed, PlayerMinSpeed, PlayerMaxSpeed);
                        if (GameHistory.getInstance().CurrentScore > 50000)
                        {
                            PlayerMaxSpeed=22;
                        }
                        if (GameHistory.getInstance().CurrentScore > 100000)
                        {
                            PlayerMaxSpeed = 23;
                        }
                        if (GameHistory.getInstance().CurrentScore > 130000)
                        {
                            PlayerMaxSpeed = 24;
                        }
                    }

                    if (CurrentState != PlAYER_STATE.DIED && !NoGravity)
                    {
                            
						// Eases y toward 0.8 above the nearest ground. The tween time grows with
						// height: at 2 units up it is 0.5 + 0.2 = 0.7 s.
						iTween.MoveUpdate(gameObject, iTween.Hash("y", GetExpectedYPosition() + .8f, "time", .5f +GetDistanceFromGround()/10, "easetype", iTween.EaseType.linear));
                    }


                    // On landing with gravity on and the skate loop silent, it restarts the loop
                    // and sparks. The road-hit sound and paddle animation play only if that sound
                    // is not already playing.
                    if (!NoGravity && !ScaterBoardAudioLoopAudio.audio.isPlaying && GetDistanceFromGround() < GroundHeightMax)
                    {
                        ScaterBoardAudioLoopAudio.audio.Play();
                        SkateSparking.enableEmission = true;
                        if (!HitTheRoadAudio.audio.isPlaying)
                        {
                            HitTheRoadAudio.audio.Play();
                            PlayerGraphics.animation.CrossFadeQueued("paddle", 0.3f, QueueMode.PlayNow);
                            PlayerGraphics.animation.CrossFadeQueued("Idle", 0.3f, QueueMode.CompleteOthers);
                        }
                    }


                    if (Input.GetKeyDown(KeyCode.Space))
                    {
                        ActionForSwipe(Direction.TAP);
                    }
                    if (Input.GetKeyDown(KeyCode.W))
                    {
                        ActionForSwipe(Direction.UP);
                    }
                    if (Input.GetKeyDown(KeyCode.S))
                    {
                        ActionForSwipe(Direction.DOWN);
                    }
                    if (Input.GetKeyDown(KeyCode.Q))
                    {
                        ActionForSwipe(Direction.LEFT);
                        if (SwipeActivated)
                        {
                            SwipeAudio.audio.Play();
                        }
                    }
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        ActionForSwipe(Direction.RIGHT);
                        if (SwipeActivated)
                        {
                            SwipeAudio.audio.Play();
                        }
                    }

                    float NewPosition = 0;
                    // Tilt moves the graphics acceleration.x × 15 units per second (tilt 0.5 at 60
                    // fps gives about 0.125 per frame) and yaws them 30 degrees per unit of tilt.
                    // A move past PathWidth is dropped rather than clamped, so the graphics stay
                    // at their last in-range x.
                    NewPosition = PlayerGraphics.transform.localPosition.x + Input.acceleration.x * Time.deltaTime * 15;
                    PlayerGraphics.transform.localEulerAngles = new Vector3(0, 30 * Input.acceleration.x, 0);
                    if (NewPosition >= PathWidth.x && NewPosition <= PathWidth.y)
                    {
                        PlayerGraphics.transform.localPosition = new Vector3(NewPosition, PlayerGraphics.transform.localPosition.y, PlayerGraphics.transform.localPosition.z);

                    }
                }

                break;

            default:
                
                break;
           
       }

 
    }

    /// <summary>
    /// Turns 90 degrees over 0.2 s, negative for left. It then clears the swipe state and advances
    /// CurrentSegmentId cyclically, whatever direction was passed, so CurrentSegmentProperties
    /// refers to the next segment.
    /// </summary>
    public void RotateInDirection(Direction _SwipedDirection)
    {
        if (_SwipedDirection == Direction.LEFT)
        {
            I_m_Rotating = true;
            iTween.RotateAdd(gameObject, iTween.Hash("y", -90, "time", .2f, "easetype", iTween.EaseType.linear, "onComplete", "RotationCompleted"));
            if (GetDistanceFromGround() < GroundHeightMax)
            {
                PlayerGraphics.animation.CrossFadeQueued("paddle", 0.3f, QueueMode.PlayNow);
                PlayerGraphics.animation.CrossFadeQueued("Idle", 0.3f, QueueMode.CompleteOthers);
            }
        }
        else if (_SwipedDirection == Direction.RIGHT)
        {
            I_m_Rotating = true;
            iTween.RotateAdd(gameObject, iTween.Hash("y", 90, "time", .2f, "easetype", iTween.EaseType.linear, "onComplete", "RotationCompleted"));
            if (GetDistanceFromGround() < GroundHeightMax)
            {
                PlayerGraphics.animation.CrossFadeQueued("paddle", 0.3f, QueueMode.PlayNow);
                PlayerGraphics.animation.CrossFadeQueued("Idle", 0.3f, QueueMode.CompleteOthers);
            }

        }
        UserSwipedDirection = Direction.NONE;
        SwipeActivated = false;
        CurrentSegmentId = (CurrentSegmentId + 1) % Segments.Count;
    }
    /// <summary>
    /// Receives a collider and switches on its tag; PlayerCollided is the only place where a run
    /// ends by collision.
    /// </summary>
    public void PlayerCollided(Collider other)
    {
        print(other.gameObject.name);
        switch (other.tag)
        {
            case "Obstacle":
            case "FinishingLine":
                if (CurrentState != PlAYER_STATE.DIED)
                {

                    // Invincibility covers only Obstacle; a FinishingLine still ends the run.
                    if (Time.time < InvincibleUntil && other.tag == "Obstacle")
                    {
                        return;
                    }

                    // DIED is set first so later hits in the same run skip this block. iTween.Stop
                    // halts every tween. A FakeGraphics copy stays at the hit pose for 2 s while
                    // the real graphics go to the world origin.
                    CurrentState = PlAYER_STATE.DIED;
                    iTween.Stop();
                    CharacterHitAudio.audio.Play();
                    GameObject InsGraph= (GameObject) Instantiate(FakeGraphics, PlayerGraphics.transform.position, PlayerGraphics.transform.rotation);
                    Destroy(InsGraph,2.0f);
                    PlayerGraphics.transform.position=new Vector3(0,0,0);
                    iTween.ShakePosition(PlayerCamera, iTween.Hash("name", "cameraShake", "time", .2f, "amount", new Vector3(1, 1, 1), "easeType", iTween.EaseType.easeInOutBack));
                    GUIModel.getInstance().StopGame();
                    getInstance().StopGame();
                }
               
                
                break;
            case "SwipeActivator":
                Destroy(other.gameObject);
                SwipeActivated = true;
                break;

            case "TurnActivator":
                DestroyObject(other);
                // && binds tighter than ||: the turn happens when flying, when invincible, or when
                // the swiped direction matches the segment's and a swipe is armed. Otherwise the
                // player does not turn.
                if (flyingWithBird || Time.time < InvincibleUntil ||  CurrentSegmentProperties.AvailableTurnDirection == UserSwipedDirection && SwipeActivated)
                {
                    // Snaps x and z to the segment's turn point, keeping height, so the 90-degree
                    // rotation lines up with the next segment.
                    transform.position = new Vector3(CurrentSegmentProperties.TurnActivator.position.x, transform.position.y, CurrentSegmentProperties.TurnActivator.position.z);
                    RotateInDirection(CurrentSegmentProperties.AvailableTurnDirection);
                    TurningLeftRightAudio.audio.Play();
					
                }
                break;

            case "SegmentGenerator":
                	DestroyObject(other.gameObject);
                print("SegmentGenerator");
                // Spawns the next segment in cyclic order at its prefab's own pose and names it to
                // match, then destroys the one before the current. With 4 segments and current id
                // 3, it spawns 0 and destroys 2. The current id itself advances only in
                // RotateInDirection.
                GameObject InstantiatedSegment = (GameObject)Instantiate(Segments[((CurrentSegmentId + 1) % Segments.Count)], Segments[((CurrentSegmentId + 1) % Segments.Count)].transform.position, Segments[((CurrentSegmentId + 1) % Segments.Count)].transform.rotation);
                InstantiatedSegment.name = "Segment" + ((CurrentSegmentId + 1) % Segments.Count);
                DestroyObject(GameObject.Find("Segment" + ((CurrentSegmentId - 1 + Segments.Count) % Segments.Count)));
                break;

            case "TeleportPower":
                getInstance().NoGravity = true;
                getInstance().MagicHit.audio.Play();
                getInstance().MagicContinuous.audio.Play();
                getInstance().JetEngine.enableEmission = true;
                // Moves the player along the pickup's WayPoints for 5 s with gravity off;
                // TeleportDriveComplete undoes the effects.
                iTween.MoveTo(getInstance().gameObject,iTween.Hash("movetopath",false,"path",other.gameObject.GetComponent<TeleportPower>().WayPoints,"lookahead",0.01f, "time", 5, "looptype",iTween.LoopType.none, "easetype", iTween.EaseType.linear, "oncomplete", "TeleportDriveComplete"));
                break;

            case "GoldCoin":
                
                Destroy(other.gameObject);
                print(other.name);
                // The meter bonus is scaled by frame time, and Update clamps the meter to 100. The
                // score gains 300 per coin.
                PowerProgressPercentage += Time.deltaTime * 30;
                CoinHitAudio.audio.Play();
                GameHistory.getInstance().NumberOfCoinCollected++;
                GameHistory.getInstance().CurrentScore += 300;
                break;

            case "Magnet":

                // The magnet music stops after 10 s, while the power lasts 20 s from now.
                StartCoroutine(stopMagicalPowerMusic(10));
                getInstance().MagnetPowerFinishTime = Time.time + 20;
                break;

            case "CaveFense":
                // Hides the fence, shows break particles 1 unit ahead for 3 s, and after 0.2 s
                // restarts on the fence's DestinationSegmentId.
                iTween.ShakePosition(PlayerCamera, iTween.Hash("name", "cameraShake", "time", .2f, "amount", new Vector3(1, 1, 1), "easeType", iTween.EaseType.easeInOutBack));
                other.gameObject.renderer.enabled=false;
                GameObject InsCaveBreakParti =(GameObject) Instantiate(CaveBreakParticles, PlayerGraphics.transform.position+PlayerGraphics.transform.forward*1.0f, CaveBreakParticles.transform.rotation);
                DestroyObject(InsCaveBreakParti, 3.0f);
                CaveBreakAudio.audio.Play();
                StartCoroutine(CaveBreakAfterEffect(0.2f,other.gameObject.GetComponent<CaveFense>().DestinationSegmentId));
                DestroyObject(other.gameObject);
            break;

            case "GravityActivator":
            	if(flyingWithBird)
                {
                	ActivateGravity();
                }
            break;

            case "Tutorial":
                    // Reaching TutorialFinish saves the flag, and after that every tutorial
                    // trigger returns early. Otherwise the game pauses with timeScale 0 and audio
                    // muted, and GUIModel shows the dialog named after the trigger. The double-tap
                    // trigger fills the meter so the tap can be tried.
                    if(other.gameObject.name =="TutorialFinish")
                    {
                        PlayerPrefs.SetInt("TutorialStatus",1);    
                    }
                    if(PlayerPrefs.GetInt("TutorialStatus")==1)   
                    {
                        return;   
                    }   
                    if(other.gameObject.name=="TutorialDoubleTap")
                    {
                        flyingWithBird = false;
                        PowerProgressPercentage = 100;
                    }
                   
                   

                    Time.timeScale=0;
                    AudioListener.volume=0;
                    GUIModel.getInstance().ShowTutorialMessageDialog=true;
                    GUIModel.getInstance().TutorialName=other.gameObject.name;
            break;
            case "TutorialFinish":
                PlayerPrefs.SetInt("TutorialStatus",1);    
                
            break;
            default:
                break;
        }
    }


    /// <summary>
    /// Calls StartGame with a real segment id, so speed and speed cap carry over instead of
    /// resetting.
    /// </summary>
    IEnumerator CaveBreakAfterEffect(float time,int DestinationSegmentId)
    {
        
        yield return new WaitForSeconds(time);
        StartGame(DestinationSegmentId);
        GameObject InsCaveBreakAfterParti = (GameObject)Instantiate(CaveBreakAfterEffectParticles, PlayerGraphics.transform.position + PlayerGraphics.transform.forward*10.0f+new Vector3(0,-10,0), CaveBreakAfterEffectParticles.transform.rotation);
        DestroyObject(InsCaveBreakAfterParti, 3.0f);
        CaveBreakAfterEffectAudio.audio.Play();
    }


    IEnumerator RemoveTransparency(float time)
    {
        yield return new WaitForSeconds(time);
        KidMesh.renderer.material = PlayerBodyMaterial;
        
    }
    /// <summary>
    /// -1 starts a fresh run: segment 0 while the tutorial flag is unset, otherwise a random one.
    /// It clears every Segment- and FakePlayer-tagged object, spawns the chosen segment and drops
    /// the player 10 units above its landing point. Speed is reset only for -1.
    /// </summary>
    public void StartGame(int SegmentId)
    {
        KidMesh.renderer.material = PlayerBodyMaterial;
        iTween.StopByName("cameraShake");
        // This local array hides the field; the prefab list below is reached through
        // this.Segments.
        GameObject[] Segments = GameObject.FindGameObjectsWithTag("Segment");
        for (int i = 0; i < Segments.Length; i++)
        {
            Destroy(Segments[i]);
        }
        GameObject[] FakePlayer = GameObject.FindGameObjectsWithTag("FakePlayer");
        for (int i = 0; i < FakePlayer.Length; i++)
        {
            Destroy(FakePlayer[i]);
        }
        if (SegmentId == -1)
        {
            if (PlayerPrefs.GetInt("TutorialStatus") == 0)
            {
                CurrentSegmentId=0;
            }
            else
            {
                // The integer Random.Range excludes its upper bound, giving 0 to 3, so Segments
                // needs at least 4 entries.
                CurrentSegmentId = Random.Range(0, 4);
            }
        }
        else
        {
            CurrentSegmentId = SegmentId;
        }

        GameObject InstantiatedSegment = (GameObject)Instantiate(this.Segments[CurrentSegmentId], this.Segments[CurrentSegmentId].transform.position, this.Segments[CurrentSegmentId].transform.rotation);
        InstantiatedSegment.name = "Segment" + CurrentSegmentId;
        // Works only because the new segment was just renamed to the name CurrentSegmentProperties
        // searches for.
        transform.position = CurrentSegmentProperties.PlayerLandingPoint.position + new Vector3(0, 10, 0);
        transform.eulerAngles = CurrentSegmentProperties.PlayerLandingPoint.eulerAngles;
        PlayerGraphics.transform.localPosition = new Vector3(0, -1, 0);
        print("Restoring position");

        PlayerCamera.transform.position = PlayerCameraPosition[0].position;
        PlayerCamera.transform.localEulerAngles = PlayerCameraPosition[0].localEulerAngles;

        CurrentState = PlAYER_STATE.ONGROUND;
        PlayerGraphics.animation.CrossFadeQueued("Idle", 0.3f, QueueMode.PlayNow);
        ScaterBoardAudioLoopAudio.audio.Play();
        SkateSparking.enableEmission = true;
        if (SegmentId == -1)
        {
            PlayerSpeed = PlayerMinSpeed;
            PlayerMaxSpeed = 20;
        }

        BackgrounMusic.audio.Play();
        Fader.getInstance().FadeOut();
    }
    
    IEnumerator stopMagicalPowerMusic(float time) 
    {
        
        yield return new WaitForSeconds(time);
        getInstance().MagnetContinuousMusic.audio.Stop();
    }
    /// <summary>
    /// NoGravity is cleared, and ActivateGravity runs its flight teardown only if flyingWithBird is
    /// still true, since that flag is cleared afterwards. The meter, magnet and audio are reset for
    /// the next StartGame.
    /// </summary>
    public void StopGame()
    {

        NoGravity = false;
        ActivateGravity();
        flyingWithBird = false;
        ScaterBoardAudioLoopAudio.audio.Stop();
        SkateSparking.enableEmission = false;
        BackgrounMusic.audio.Stop();
        MagnetPowerFinishTime = Time.time;
        Fader.getInstance().FadeIn();
        getInstance().MagnetContinuousMusic.audio.Stop();
        IsPowerIncreasing = true;
        PowerProgressPercentage = 0;
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {

            // At most one interstitial per 120 s, and only when online: the first may show after t
            // = 30, and the next no sooner than 120 s after it.
            if (Time.time > NextInterstitialShowTime)
            {
                AdMob.displayInterstital();
                NextInterstitialShowTime = Time.time + 120;
            }
            PlayGameServices.authenticate();

        }
    }

    

}
