/*
 * Drives one analysis marker that travels from the player's head to a detected object, frames it
 * and types out facts about it. SetTarget and then SetPathPoints must run before Analysing is set
 * true, because Movement reads the path and target they fill. Each frame Movement steps along the
 * four-point path; after the last point it eases onto the target's analyse spot, calls
 * AnalyseTarget once, and then keeps refreshing heartbeat, warning and threshold displays for
 * enemies and alter egos. Deactivate returns the per-analysis state to its start values and hands
 * the marker back to the pool after half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class AnalyseComponent : MonoBehaviour
{
    /// <summary>
    /// anim gets "angle" on arrival and "over" on deactivation; warningAnim's "danger" bool follows
    /// the target's MakeTargetInDanger each frame.
    /// </summary>
    public Animator anim, warningAnim;
    public BotAngleAnalyseComp botAngle;
    public TrailRenderer trail;

    public GameObject icon;
    public SpriteRenderer topAngleSprite, botAngleSprite;
    public SpriteRenderer topSprite;
    public SpriteRenderer botSprite;
    public SpriteRenderer equalizer;
    /// <summary>
    /// Markers that SlideSpriteObject moves from the frame centre onto the description or title
    /// label.
    /// </summary>
    public Transform lethalSprite, vulnerableSprite;
    public Sprite[] topIcons;
    public Sprite[] botIcons;
    public TextMeshProUGUI titleText, descriptionText, translationText, dialogLineText, bpmText;

    public HeartBeat stressIndicator;
    public Color neutralColor, lethalColor;
    /// <summary>
    /// Colour the HUD falls back to after flashes and in VulnerablePreset; it becomes lethalColor
    /// once a lethality threshold is seen, and only OnEnable resets it.
    /// </summary>
    Color usedColor;

    public AudioSource detectionSound, vulnerableSound, lethalSound;

    //disponible donne la disponibilité de l'analyse pour savoir si elle pourra être réutilisée
    [HideInInspector]
    public bool dispo = true;

    /// <summary>
    /// Index into path of the point being steered toward; it starts at 1 because path[0] is the
    /// head position.
    /// </summary>
    int nextWayPoint = 1;
    int rowNumber, columnNumber;
    float gridWidth;
    Detectable target;
    Transform playerHead;
    Vector3 middle;
    /// <summary>
    /// Velocity carried between frames by SmoothDamp while easing onto the analyse spot.
    /// </summary>
    Vector3 refPosition;

    List<Vector3> gridPoints;

    Vector3[] path;
    List<DialogGeneration> criptageList;
    char[] letterArray;

    int currentWayPoint;//current waypoint is not used, please ignore
    public float speed = 0.2f;
    /// <summary>
    /// Horizontal gap between head and analyse spot, set in SetTarget and used to space the inner
    /// path points.
    /// </summary>
    float xAxesDistToTarget;

    public float timeToAngle = 0.1f;
    public float timeBetweenLetters = 0.1f;
    public float timeBeforeDialogDisappear = 5f;

    bool analysing;
    bool reachedTarget;
    /// <summary>
    /// Keeps AnalyseTarget to one call per analysis; cleared by Deactivate.
    /// </summary>
    bool bounced;

    /// <summary>
    /// One-time latches for the pressure preset, lethality preset and in-fight text switch; all
    /// cleared by Deactivate.
    /// </summary>
    bool triggeredPressureThreshold, triggeredLethalityThreshold, triggeredInfight;

    /// <summary>
    /// Typing coroutine handles, kept so a later state can stop a half-typed text before retyping
    /// the same label.
    /// </summary>
    Coroutine titleTextAppear, descriptionTextAppear, translationAppear, dialogAppear;

    private void OnEnable()
    {
        // Deactivate does not reset usedColor, so enabling again is where a lethal colour from an
        // earlier analysis is dropped.
        usedColor = neutralColor;
        SetHUDColor(usedColor);
    }

    void Update()
    {
        Movement();
        if (target != null)
        {
            // A target that becomes Disabled ends the analysis; DelayBeforeRemove later clears the
            // flag on that target.
            if (target.Disabled)
            {
                Deactivate();
            }
        }
    }

    private void Movement()
    {
        if (Analysing)
        {
            if (!reachedTarget)
            {
                // Moves a fixed distance of speed per frame straight toward the current waypoint.
                transform.Translate((path[nextWayPoint] - transform.position).normalized * speed);
            }
            else
            {
                // Once the last waypoint is reached, eases onto the analyse spot over roughly
                // timeToAngle seconds.
                transform.position = Vector3.SmoothDamp(transform.position, target.analyseSpot.position, ref refPosition, timeToAngle);

                // The heartbeat sits at the frame's horizontal middle and the marker's height,
                // shifted by its own CurvePos.
                stressIndicator.transform.position = new Vector3(Vector3.Lerp(target.analyseSpot.position, target.bottomAnalyseSpot.position, 0.5f).x, transform.position.y,0) + stressIndicator.CurvePos;
                bpmText.transform.position = new Vector3(Vector3.Lerp(target.analyseSpot.position, target.bottomAnalyseSpot.position, 0.5f).x + 1.0f, transform.position.y - 0.2f,0);
                if (target.type == Detectable.detectableType.Enemy)
                {
                    // Pressure lowers the indicator's bpm while the shown BPM rises: Pressure 40
                    // gives bpm 25 and "BPM : 60". The bpm floor of 10 is reached above Pressure
                    // 100.
                    stressIndicator.bpm = 35 - target.GetComponent<EnemyBehaviourComponent>().Pressure*0.25f;
                    bpmText.text = "BPM : " +Mathf.Round( 50 + target.GetComponent<EnemyBehaviourComponent>().Pressure * 0.25f);
                    if(stressIndicator.bpm <10)
                    {
                        stressIndicator.bpm = 10;
                    }
                    // While the enemy has a target, the in-fight labels replace any text still
                    // being typed, once per analysis.
                    if (target.GetComponent<EnemyBehaviourComponent>().Target != null)
                    {
                        warningAnim.SetBool("danger", target.GetComponent<EnemyBehaviourComponent>().MakeTargetInDanger);
                        if(!triggeredInfight)
                        {
                            if(titleTextAppear != null)
                            {
								StopCoroutine(titleTextAppear);
							}
                            if (descriptionTextAppear != null)
                            {
                                StopCoroutine(descriptionTextAppear);
                            }
                            titleTextAppear = StartCoroutine(TextAppear("stable", titleText));
							descriptionTextAppear = StartCoroutine(TextAppear("aggressive", descriptionText));
                            icon.GetComponent<Animator>().SetTrigger("over");
                            triggeredInfight = true;
						}
					}
                    // For enemies the thresholds are latched by this component's own flags, so
                    // each preset fires once per analysis.
                    if (target.GetComponent<EnemyBehaviourComponent>().HasPassedPressureThreshold && !triggeredPressureThreshold)
					{
						VulnerablePreset();
                    }
                    if (target.GetComponent<EnemyBehaviourComponent>().HasPassedLethalityThreshold)
					{
                        // Set every frame after the threshold, so later colour resets through
                        // usedColor stay lethal.
                        usedColor = lethalColor;
                        if (!triggeredLethalityThreshold)
                        {
						    LethalPreset();
                        }
                    }
                }
                else if (target.type == Detectable.detectableType.AlterEgo)
                {
					// Alter egos use other bases: Pressure 40 gives bpm 40 and "BPM : 50"; the
					// floor of 10 is reached above Pressure 160.
					stressIndicator.bpm = 50 - target.GetComponent<AlterEgoBehaviour>().Pressure * 0.25f;
					bpmText.text = "BPM : " + Mathf.Round(40 + target.GetComponent<AlterEgoBehaviour>().Pressure * 0.25f);
					if (stressIndicator.bpm < 10)
					{
						stressIndicator.bpm = 10;
					}
					if (target.GetComponent<AlterEgoBehaviour>().Target != null)
					{
						warningAnim.SetBool("danger", target.GetComponent<AlterEgoBehaviour>().MakeTargetInDanger);
						if (!triggeredInfight)
						{
							if (titleTextAppear != null)
							{
								StopCoroutine(titleTextAppear);
							}
							if (descriptionTextAppear != null)
							{
								StopCoroutine(descriptionTextAppear);
							}
							titleTextAppear = StartCoroutine(TextAppear("stable", titleText));
							descriptionTextAppear = StartCoroutine(TextAppear("aggressive", descriptionText));
							icon.GetComponent<Animator>().SetTrigger("over");
							triggeredInfight = true;
						}
					}
					// Here the latch lives on the AlterEgoBehaviour, so it outlasts this analysis:
					// the first analysis past the threshold gets the preset with sound and slide,
					// later ones only get the label and colour.
					if (target.GetComponent<AlterEgoBehaviour>().HasPassedLethalityThreshold && !target.GetComponent<AlterEgoBehaviour>().TriggeredLethal)
					{
						LethalPreset();
						target.GetComponent<AlterEgoBehaviour>().TriggeredLethal = true;
					}
					else if (target.GetComponent<AlterEgoBehaviour>().HasPassedLethalityThreshold && target.GetComponent<AlterEgoBehaviour>().TriggeredLethal)
                    {
						descriptionText.text = "lethal";
                        SetHUDColor(lethalColor);
						usedColor = lethalColor;
					}
					if (target.GetComponent<AlterEgoBehaviour>().HasPassedPressureThreshold && !target.GetComponent<AlterEgoBehaviour>().TriggeredVulnerable)
					{
						VulnerablePreset();
						target.GetComponent<AlterEgoBehaviour>().TriggeredVulnerable = true;
					}
                    else if (target.GetComponent<AlterEgoBehaviour>().HasPassedPressureThreshold && target.GetComponent<AlterEgoBehaviour>().TriggeredVulnerable)
					{
                        titleText.text = "vulnerable";
                        SetHUDColor(usedColor);
                    }
				}
				else if (target.type == Detectable.detectableType.AlterEgoClone)
				{
					// Clones show fixed heartbeat values in the neutral colour.
					bpmText.text = "BPM : " + 40;
                    stressIndicator.SetColor(neutralColor);
                    stressIndicator.bpm = 55;
				}
				else if (target.type == Detectable.detectableType.People)
                {
                    // Dialog elements are kept beside the bottom frame corner as it moves.
                    translationText.transform.position = new Vector3(botAngle.transform.position.x + 0.5f,transform.position.y,0);
                    equalizer.transform.position = new Vector3(botAngle.transform.position.x, transform.position.y + 0.3f, 0);
                    dialogLineText.transform.position = new Vector3(botAngle.transform.position.x, transform.position.y, 0);
                }
                // Fires on the first frame the marker is within 0.1 of the spot; bounced blocks
                // repeats.
                if (Vector3.Distance(transform.position, target.analyseSpot.position) < 0.1f && !bounced)
                {
                    AnalyseTarget();
                    bounced = true;
                }
            }

            // Distance is checked in 2D, ignoring z. Index 3 is the last of the four points, so
            // reaching it only marks arrival; the check keeps running after arrival and just sets
            // the flag again.
            if (Vector2.Distance(transform.position, path[nextWayPoint]) < 0.4f)
            {
                if(nextWayPoint == 3)
                {
                    reachedTarget = true;
                }
                else
                {
                    nextWayPoint++;
                }
            }
        }
    }

    /// <summary>
    /// Runs once on arrival: sound, frame bounce, bottom corner sent to its spot, then icons and
    /// texts chosen by target type. Icon slots are 0 collectible, 1 people, 2 wonder, 3 trigger, 4
    /// enemy and 5 alter ego or clone, so both arrays need six entries.
    /// </summary>
    void AnalyseTarget()
    {
        detectionSound.Play();
        bpmText.text = string.Empty;
        icon.SetActive(true);
        target.BounceAnalyseSpots();
        trail.enabled = false;
        botAngle.GotToFramePos(target.bottomAnalyseSpot, timeToAngle);
        anim.SetTrigger("angle");

        if (target.type == Detectable.detectableType.Collectible)
        {
            topSprite.sprite = topIcons[0];
            botSprite.sprite = botIcons[0];
            topSprite.color = neutralColor;
            botSprite.color = neutralColor;
        }
        else if (target.type == Detectable.detectableType.People)
        {
            topSprite.sprite = topIcons[1];
            botSprite.sprite = botIcons[1];
            topSprite.color = neutralColor;
            botSprite.color = neutralColor;
            translationText.gameObject.SetActive(true);
            dialogLineText.gameObject.SetActive(true);
            titleTextAppear = StartCoroutine(TextAppear(target.title, titleText));
            descriptionTextAppear = StartCoroutine(TextAppear(target.description, descriptionText));
            translationAppear = StartCoroutine(TextAppear("Translation : ", translationText));
            equalizer.gameObject.SetActive(true);
            // People targets must carry a Patrol component that supplies the dialog line.
            dialogAppear = StartCoroutine(TextAppearDialog(target.GetComponent<Patrol>().dialogLine, dialogLineText));
        }
        else if (target.type == Detectable.detectableType.Wonder)
        {
            topSprite.sprite = topIcons[2];
            botSprite.sprite = botIcons[2];
            topSprite.color = neutralColor;
            botSprite.color = neutralColor;
            titleTextAppear = StartCoroutine(TextAppear(target.title, titleText));
            descriptionTextAppear = StartCoroutine(TextAppear(target.description, descriptionText));
        }
        else if (target.type == Detectable.detectableType.Trigger)
        {
            topSprite.sprite = topIcons[3];
            botSprite.sprite = botIcons[3];
            topSprite.color = neutralColor;
            botSprite.color = neutralColor;
            titleTextAppear = StartCoroutine(TextAppear(target.title, titleText));
            descriptionTextAppear = StartCoroutine(TextAppear(target.description, descriptionText));
        }
        else if (target.type == Detectable.detectableType.Enemy)
        {
            // An enemy not yet fighting shows its own title and description in lethal colour. One
            // already fighting skips the intro, marks in-fight so Movement does not retype it, and
            // applies any passed threshold at once.
            if (target.GetComponent<EnemyBehaviourComponent>().Target == null)
            {
                titleTextAppear = StartCoroutine(TextAppear(target.title, titleText));
                descriptionTextAppear = StartCoroutine(TextAppear(target.description, descriptionText));
                topSprite.sprite = topIcons[4];
                botSprite.sprite = botIcons[4];
                topSprite.color = lethalColor;
                botSprite.color = lethalColor;
            }
            else
            {
                topSprite.sprite = null;
                botSprite.sprite = null;
                triggeredInfight = true;
                if (target.GetComponent<EnemyBehaviourComponent>().HasPassedLethalityThreshold)
                {
                    LethalPreset();
                }
                if (target.GetComponent<EnemyBehaviourComponent>().HasPassedPressureThreshold)
                {
                    VulnerablePreset();
                }
            }
            stressIndicator.gameObject.SetActive(true);
        }
        else if (target.type == Detectable.detectableType.AlterEgo)
        {
            if (target.GetComponent<AlterEgoBehaviour>().Target == null)
			{
				titleTextAppear = StartCoroutine(TextAppear(target.title, titleText));
				descriptionTextAppear = StartCoroutine(TextAppear(target.description, descriptionText));
				topSprite.sprite = topIcons[5];
				botSprite.sprite = botIcons[5];
				topSprite.color = lethalColor;
				botSprite.color = lethalColor;
			}
			else
			{
				topSprite.sprite = null;
				botSprite.sprite = null;
				triggeredInfight = true;
				// Same split for alter egos, using the latches stored on the target and also
				// setting this component's flags.
				if (target.GetComponent<AlterEgoBehaviour>().HasPassedLethalityThreshold && !target.GetComponent<AlterEgoBehaviour>().TriggeredLethal)
				{
					LethalPreset();
					target.GetComponent<AlterEgoBehaviour>().TriggeredLethal = true;
                    usedColor = lethalColor;
				}
				else if (target.GetComponent<AlterEgoBehaviour>().HasPassedLethalityThreshold && target.GetComponent<AlterEgoBehaviour>().TriggeredLethal)
				{
					descriptionText.text = "lethal";
                    SetHUDColor(lethalColor);
					usedColor = lethalColor;
					triggeredLethalityThreshold = true;
				}
				if (target.GetComponent<AlterEgoBehaviour>().HasPassedPressureThreshold && !target.GetComponent<AlterEgoBehaviour>().TriggeredVulnerable)
				{
					VulnerablePreset();
					target.GetComponent<AlterEgoBehaviour>().TriggeredVulnerable = true;
				}
				else if (target.GetComponent<AlterEgoBehaviour>().HasPassedPressureThreshold && target.GetComponent<AlterEgoBehaviour>().TriggeredVulnerable)
				{
					titleText.text = "vulnerable";
					triggeredPressureThreshold = true;
				}
            }
			stressIndicator.gameObject.SetActive(true);
        }
        else if(target.type == Detectable.detectableType.AlterEgoClone)
        {
            topSprite.sprite = topIcons[5];
            botSprite.sprite = botIcons[5];
            topSprite.color = lethalColor;
            botSprite.color = lethalColor;
            titleTextAppear = StartCoroutine(TextAppear(target.title, titleText));
            descriptionTextAppear = StartCoroutine(TextAppear(target.description, descriptionText));
            stressIndicator.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Types "lethal", turns the HUD lethal, plays the sound and slides the lethal marker onto the
    /// description label. Its flag keeps Movement from repeating this for enemies.
    /// </summary>
    public void LethalPreset()
    {
        // Stops the text still being typed in the label, as the in-fight switch does.
        if (descriptionTextAppear != null)
        {
            StopCoroutine(descriptionTextAppear);
        }
		descriptionTextAppear = StartCoroutine(TextAppear("lethal", descriptionText));
        SetHUDColor(lethalColor);
		lethalSound.Play();
		usedColor = lethalColor;
		StartCoroutine(SlideSpriteObject(lethalSprite, descriptionText.transform, descriptionText));
		triggeredLethalityThreshold = true;
    }

    /// <summary>
    /// Like LethalPreset but for the title label; the HUD keeps usedColor, so a vulnerable state
    /// reached after lethal stays lethal-coloured.
    /// </summary>
    public void VulnerablePreset()
    {
        if (titleTextAppear != null)
        {
            StopCoroutine(titleTextAppear);
        }
		titleTextAppear = StartCoroutine(TextAppear("vulnerable", titleText));
		vulnerableSound.Play();
        SetHUDColor(usedColor);
		StartCoroutine(SlideSpriteObject(vulnerableSprite, titleText.transform, titleText));
		triggeredPressureThreshold = true;
	}

    /// <summary>
    /// Must run before SetPathPoints, which needs the target, the head and the gap measured here.
    /// </summary>
    public void SetTarget(Transform pHead, Detectable tar)//fonction pour setter la target déterminée par le pool en on TriggerEnter
    {
        target = tar;
        playerHead = pHead;
        xAxesDistToTarget = Vector3.Distance(new Vector3(target.analyseSpot.position.x, 0, 0), new Vector3(playerHead.position.x, 0, 0));
    }


    public void SetPathPoints()//la fonction qui set le chemin a suivre quand l'analyse arrive sur un ennemi
    {

        // Path from the head to the middle of the target frame. The two inner points sit at one
        // third and two thirds of the horizontal distance, first at head height and then at the
        // target's height, on the target's side of the head.
        middle = Vector3.Lerp(target.analyseSpot.position, target.bottomAnalyseSpot.position, 0.5f);

        // Example: head at (0,1), analyse spot at x 6, middle at (6,3); the gap is 6, giving
        // (0,1), (2,1), (4,3), (6,3).
        path = new Vector3[4]
        {
            playerHead.position,
            new Vector3(playerHead.position.x + (xAxesDistToTarget / 3)*(middle.x < playerHead.position.x ? -1 : 1), playerHead.position.y , 0),
            new Vector3(playerHead.position.x + (xAxesDistToTarget / 3 *2) * (middle.x < playerHead.position.x ? -1 : 1), middle.y, 0),
            middle
        };
    }

    #region texte
    public bool Analysing { get => analysing; set => analysing = value; }

    /// <summary>
    /// Clears the label, then adds one character per timeBetweenLetters: "lethal" takes six steps,
    /// 0.6 s at 0.1. A stopped run leaves a partial text that the next run clears.
    /// </summary>
    IEnumerator TextAppear(string text, TextMeshProUGUI holder)
    {
        holder.text = string.Empty;
        for (int i = 0; i < text.Length; i++)
        {
            holder.text += text[i];
            yield return new WaitForSeconds(timeBetweenLetters);
        }
    }

    /// <summary>
    /// Types the dialog line, holds it for timeBeforeDialogDisappear, erases it, then clears the
    /// translation label and hides the equalizer.
    /// </summary>
    IEnumerator TextAppearDialog(string text, TextMeshProUGUI holder)
    {

        //le texte translation Appear
        holder.text = string.Empty;
        for (int i = 0; i < text.Length; i++)
        {
            holder.text += text[i];
            yield return new WaitForSeconds(timeBetweenLetters);
        }

        yield return new WaitForSeconds(timeBeforeDialogDisappear);
        //le texte translation Disappear
        // Erases one trailing character per step until the label is empty.
        while (holder.text.Length > 0)
        {
            string deleter = string.Empty;
            for (int i = 0; i < holder.text.Length - 1; i++)
            {
                deleter += holder.text[i];
            }
            holder.text = deleter;
            yield return new WaitForSeconds(timeBetweenLetters);
        }
        translationText.text = string.Empty;
        yield return new WaitForSeconds(timeBetweenLetters * 2);
        equalizer.gameObject.SetActive(false);
        yield break;
    }
    #endregion

    /// <summary>
    /// Returns flags, waypoints, labels and helper objects to their start state so the component
    /// can be reused for another target.
    /// </summary>
    public void Deactivate()
    {
        icon.SetActive(false);
        stressIndicator.gameObject.SetActive(false);
        translationText.gameObject.SetActive(false);
        dialogLineText.gameObject.SetActive(false);
        trail.enabled = true;

        currentWayPoint = 0;
        nextWayPoint = 1;
        analysing = false;
        reachedTarget = false;

        triggeredInfight = false;
        triggeredLethalityThreshold = false;
        triggeredPressureThreshold = false;

        titleText.text = string.Empty;
        descriptionText.text = string.Empty;
        translationText.text = string.Empty;
        dialogLineText.text = string.Empty;

        bpmText.text = string.Empty;

        bounced = false;
        anim.SetTrigger("over");
        botAngle.anim.SetTrigger("over");
        icon.GetComponent<Animator>().SetTrigger("over");
        lethalSprite.gameObject.SetActive(false);
        vulnerableSprite.gameObject.SetActive(false);
        equalizer.gameObject.SetActive(false);
        // Clearing the target's Disabled flag and leaving the pool wait 0.5 s.
        StartCoroutine(DelayBeforeRemove());
    }


    IEnumerator DelayBeforeRemove()
    {
        yield return new WaitForSeconds(0.5f);
        target.Disabled = false;
        AnalysisPoolManager.RemoveAnalyse(this);
    }
     public void SetHUDUsed()
    {
        SetHUDColor(usedColor);
    }

    public void SetHUDLethal()
    {
        SetHUDColor(lethalColor);
    }

     /// <summary>
     /// The two slide markers and the warning object must each carry a SpriteRenderer.
     /// </summary>
     public void SetHUDColor(Color col)
    {
		topAngleSprite.color = col;
		botAngleSprite.color = col;
		titleText.color = col;
		descriptionText.color = col;
		bpmText.color = col;
		stressIndicator.SetColor(col);
        lethalSprite.GetComponent<SpriteRenderer>().color = col;
        vulnerableSprite.GetComponent<SpriteRenderer>().color = col;
        warningAnim.GetComponent<SpriteRenderer>().color = col;
    }

    /// <summary>
    /// Shows the marker at the frame centre, waits 0.1 s, then speeds it toward the label until
    /// within 1 unit. It then hides the marker and flashes the label white five times over 0.5 s,
    /// ending on usedColor.
    /// </summary>
    IEnumerator SlideSpriteObject(Transform obj, Transform tar, TextMeshProUGUI targetHolder)
    {
        obj.position = Vector3.Lerp(target.analyseSpot.position, target.bottomAnalyseSpot.position, 0.5f);
        obj.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        // Speed starts at 0 and grows 0.005 per step, so the first step does not move.
        float speed = 0;
		while (Vector3.Distance(obj.position,tar.position)>1)
		{
            Debug.Log("moving");
            obj.Translate((tar.position - obj.position).normalized * speed);
			speed += 0.005f;
			// A zero wait resumes on a later frame, so each step is one frame.
			yield return new WaitForSeconds(0f);
		}
		obj.gameObject.SetActive(false);
        for (int i=0;i<5;i++)
        {
            targetHolder.color = Color.white;
            yield return new WaitForSeconds(0.05f);
            targetHolder.color = usedColor;
			yield return new WaitForSeconds(0.05f);
		}
		yield break;
	}
}
