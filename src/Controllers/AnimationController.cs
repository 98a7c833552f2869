/*
 * Runs the stepmother's catch and kill sequences and the player's revival. A catch ends play,
 * turns the player toward the stepmother, plays one of three kill sequences picked at random, and
 * layers blood images, blur and a red overlay as hits land. Hit steps arrive as numbered calls:
 * the stepmother controller's onHitDelegate handles the first hit, and HitMePlease and MakeMeHurt
 * forward later numbers to the onPlease and onHurt handlers that each sequence installs.
 * GlobalVariables.GameEnded marks the caught state; ReturnToGame clears the effects and plays the
 * revive clip, and a second later UnCatchPlayer restores control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Controllers.Model;
using Managers;
using Misc;
using Unity;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;
using Random = UnityEngine.Random;

namespace Controllers
{
    public class AnimationController : MonoBehaviour
    {
        [Inject] private PlayerController _playerController;
        [Inject] private StepmotherController _stepmotherController;
        [Inject] private Stepmother _stepmother;
        [SerializeField] private Animation _playerAnimation;

        /// <summary>
        /// Handler for a numbered hit step; DeathAnim2 reads step numbers 1 to 3 and DeathAnim3
        /// reads 1 to 2.
        /// </summary>
        public delegate void PlayerOnHit(int i);

        /// <summary>
        /// onPlease plays the stepmother's attack clip for a step number, and onHurt applies that
        /// step's damage effects. Both are replaced each time DeathAnim2 or DeathAnim3 runs.
        /// </summary>
        [NonSerialized] public PlayerOnHit onPlease;
        [NonSerialized] public PlayerOnHit onHurt;

        /// <summary>
        /// Indexed by Blood; the kill sequences use indices 0, 1 and 2, so the list needs at least
        /// three entries.
        /// </summary>
        [SerializeField] private List<GameObject> blood;

        [SerializeField] private MobileBlur mobBlur;
        Animator _cameraDieFadingEffectAnimator{get{return DeathUi.inst._cameraDieFadingEffectAnimator;}}
        private CanvasGroup _redPlane{get{return DeathUi.inst.redPlane;}}
        private ShowPlayerBtn _showPlayerBtn{get{return InGameUi.inst.showBtn;}}

        public AudioClip itemToWall, itemToWood, itemToGrass;


        /// <summary>
        /// Maps each GameAnimations key to a clip; Play uses the first entry whose key matches.
        /// </summary>
        [SerializeField] private List<AnimationClipWrapper> _animations;

        private Animator _motherAnimator;
private Music music{get{return Music.inst;}}

        #region animation section
        private void Awake()
        {
            // The Animator sits on the stepmother's object and is fetched once here; the two move
            // events below then switch it between the run and idle clips.
            _motherAnimator = _stepmotherController.GetComponent<Animator>();
            _stepmother.StartMoving += (sender) => Play(_motherAnimator, GameAnimations.MotherRun);
            _stepmother.StopMoving += (sender) => Play(_motherAnimator, GameAnimations.MotherIdle);
        }

   
        public void CatchPlayer()
        {
            // A catch that arrives after the game has already ended is ignored, so the death
            // sequence starts only once.
            if(GlobalVariables.GameEnded)return;
            
            MonetizeLogic.inst.ConfirmAboutPlayerDeath();
            ViewController.ShowViewItem("UI/Death");
            BlurSet(0);
            music.SetMusic(Music.MusicMode.Gameover);

            var playerToStepmotherVector =
                _stepmotherController.ViewPoint.position - _playerController.transform.position;
            // Zeroing the height before normalizing keeps the player upright, so the turn is only
            // about the vertical axis even when the stepmother's view point is higher. Example: an
            // offset of (3, 1.2, 4) becomes (0.6, 0, 0.8).
            playerToStepmotherVector.y = 0;
            playerToStepmotherVector.Normalize();

            _playerController.transform.rotation = Quaternion.LookRotation(playerToStepmotherVector);
            Camera.main.transform.LookAt(_stepmotherController.ViewPoint);

            GlobalVariables.GameEnded = true;
            _stepmotherController.StopStepsSound();
            _playerController.StopStepsSound();

            _stepmotherController.LookTo(_playerController.transform.position);
            // Disabling the agent and the controller holds the stepmother in place while the kill
            // clips play; UnCatchPlayer turns both back on.
            _stepmotherController._navMeshAgent.enabled = false;
            _stepmotherController.enabled = false;

            DeathAnimation();

            _stepmotherController.canFeel = false;
        }

        public void UnCatchPlayer()
        {
            ViewController.ShowViewItem("UI/InGame");

            var playerViewRotation = _playerController.transform.rotation;
            // Dropping the quaternion's x and z components leaves only a turn about the vertical
            // axis.
            playerViewRotation.x = 0;
            playerViewRotation.z = 0;
            _playerController.transform.rotation = playerViewRotation;

            GlobalVariables.GameEnded = false;
            _stepmotherController._navMeshAgent.enabled = true;
            _stepmotherController.enabled = true;
            _stepmotherController.Enterrogate();
        }

        private GameAnimations GetRandomAttackAnimation()
        {
            switch (Random.Range(1, 3))
            {
                case 1:
                    return GameAnimations.MotherAttack1;
                case 2:
                    return GameAnimations.MotherAttack2;
                case 3:
                    return GameAnimations.MotherAttack3;
                default:
                    return GameAnimations.MotherAttack1;
            }
        }

        public void CatchPlayerInHiddingPlace(HiddingPlaceScript hiddingPlaceScript)
        {
            // The tag on the hiding spot's parent picks the sequence; a parent tagged neither
            // Wardrobe nor Bed only gets the stepmother moved.
            var place = hiddingPlaceScript.transform.parent;

            PutStepmotherToEndGamePosition(hiddingPlaceScript);

            if (place.CompareTag("Wardrobe"))
            {
                _stepmotherController.canFeel = false;
                // Invoking onClick runs the show button's listeners as a real press would, before
                // the player is placed at the death point.
                _showPlayerBtn.GetComponent<Button>().onClick.Invoke();
                _playerController.transform.position = hiddingPlaceScript.PlayerDeadPlace.position;
                _stepmotherController.PrepareToAttack();
            }

            if (place.CompareTag("Bed")) //Bed
            {
                var agent = _stepmotherController.transform.GetComponent<NavMeshAgent>();

                // isStopped is set while the agent is still enabled, because Unity reports an
                // error when it is set on an inactive agent.
                agent.isStopped = false;
                agent.enabled = false;
                _stepmotherController.enabled = false;
                _stepmotherController.canFeel = false;
                _stepmotherController.StopStepsSound();
                _playerController.StopStepsSound();

                // The handler clears itself after the first hit, so the bed kill applies its
                // blood, blur and game-over timer only once.
                _stepmotherController.onHitDelegate = (int n) =>
                {
                    _stepmotherController.playSound.PlayRand("panKill");
                    Blood(2);
                    BlurSet(4);
                    // Invoke finds the method by its name, so renaming PlayerGameOver breaks this
                    // delayed call without a compile error.
                    Invoke("PlayerGameOver", 2f);
                    _stepmotherController.onHitDelegate = null;
                };

                MonetizeLogic.inst.ConfirmAboutPlayerDeath();
                ViewController.ShowViewItem("UI/Death");
                BlurSet(0);
                music.SetMusic(Music.MusicMode.Gameover);
                
                Play(_motherAnimator, GameAnimations.MotherDrop);

                GlobalVariables.GameEnded = true;
            }
        }

        private void PutStepmotherToEndGamePosition(HiddingPlaceScript hiddingPlaceScript)
        {
            _stepmotherController.transform.position = hiddingPlaceScript.MotherKillPlayerPlace.position;
            _stepmotherController.transform.rotation = hiddingPlaceScript.MotherKillPlayerPlace.rotation;
        }

        /// <summary>
        /// Both overloads play the clip named by the first matching entry in _animations, one for
        /// legacy Animation and one for Animator; First throws InvalidOperationException when the
        /// key has no entry.
        /// </summary>
        private void Play(Animation animator, GameAnimations key)
        {
            animator.Play(_animations
                .Where(x => x.key == key)
                .Select(x => x.clip.name)
                .First());
        }

        private void Play(Animator animator, GameAnimations key)
        {
            animator.Play(_animations
                .Where(x => x.key == key)
                .Select(x => x.clip.name)
                .First());
        }
        
        public void PlayerGameOver()
        {
            DeathUi.inst.gameOverText.SetActive(true);
            print("PlayerGameOver()");
            DeathUi.inst.respawn.SetActive(true);
            DeathUi.inst.restart.SetActive(true);
        }

        public void ReturnToGame()
        {
            DeathUi.inst.gameOverText.SetActive(false);
            music.SetMusic(Music.MusicMode.Game);
            BloodClear();
            BlurSet(0);
            JackUtils.ControllEnabled(_stepmotherController, true);
            DeathUi.inst.respawn.SetActive(false);
            DeathUi.inst.restart.SetActive(false);
            Play(_playerAnimation, GameAnimations.PlayerRes);
            // UnCatchPlayer runs one second later, which leaves time for the revive clip before
            // the stepmother is re-enabled and play resumes.
            Invoke("UnCatchPlayer", 1f);
        }
        #endregion
        public void DeathAnimation()
        {
            _stepmotherController.SayKillingPhrase();
			// Integer Random.Range excludes its upper bound, so 0, 1 and 2 each come up with equal
			// chance.
			switch(Random.Range(0,3)){
				case 0:
					DeathAnim1();
				break;
				case 1:
					DeathAnim2();
				break;
				case 2:
					DeathAnim3();
				break;	
			}
        }

		
        /// <summary>
        /// Single-hit sequence: one attack clip, and the first hit shows the heaviest blood and
        /// blur, plays the player's fourth death clip and brings up game over after four seconds.
        /// </summary>
        public void DeathAnim1()
        {
            Play(_motherAnimator, GameAnimations.MotherAttack1);
            _stepmotherController.onHitDelegate = (num) =>
            {
                Blood(2);
                BlurSet(4);
                _stepmotherController.playSound.PlayRand("panKill");
                Play(_playerAnimation, GameAnimations.PlayerDie4);
                Invoke("PlayerGameOver", 4f);
            };
        }

        public void DeathAnim2()
        {
            // Step numbers map to the stepmother's next attack clip: steps 1 and 3 play attack 3,
            // and step 2 plays attack 1.
            PlayerOnHit attackAnimation = i =>
            {
                switch (i)
                {
                    case 1:
                        Play(_motherAnimator, GameAnimations.MotherAttack3);
                        
                        break;
                    case 2:
                        Play(_motherAnimator, GameAnimations.MotherAttack1);
                        
                        break;
                    case 3:
                        Play(_motherAnimator, GameAnimations.MotherAttack3);
                       
                        break;
                }
            };
            // Effects grow with each step. Step 1 shows blood 1 and blur 1 and plays the player's
            // death clip, step 2 shows blood 0 and blur 3, and step 3 shows blood 2 and full blur
            // and brings up game over three seconds later.
            PlayerOnHit deathAnimation = i =>
            {
                switch (i)
                {
                    case 1: 
                        Blood(1);
                        BlurSet(1);
                        _stepmotherController.playSound.PlayRand("panKill");
                        Play(_playerAnimation, GameAnimations.PlayerDie2);
                        break;
                    case 2:
                        Blood(0);
                        BlurSet(3);
                        _stepmotherController.playSound.PlayRand("panKill");
                        break;
                    case 3:
                        Blood(2);
                        BlurSet(4);
                        _stepmotherController.playSound.PlayRand("panKill");
                        Invoke("PlayerGameOver", 3f);
                        break;
                }
            };

            onPlease = attackAnimation;
            onHurt = deathAnimation;

            // The stepmother's first hit is fixed to step 1, and the handler then removes itself;
            // later steps come only through HitMePlease and MakeMeHurt.
            _stepmotherController.onHitDelegate = (num) =>
            {
                deathAnimation(1);
                _stepmotherController.onHitDelegate = null;
            };

            // Calling step 1 directly puts the first attack clip on the stepmother at once.
            attackAnimation(1);
        }

        /// <summary>
        /// Two-step form of DeathAnim2: attack 1 and then attack 3. The first hit plays the
        /// player's third death clip, and the second hit brings full effects and game over.
        /// </summary>
        public void DeathAnim3()
        {
            PlayerOnHit attackAnimation = i =>
            {
                switch (i)
                {
                    

                    case 1:
                        Play(_motherAnimator, GameAnimations.MotherAttack1);
                        
                        break;
                    case 2:
                        Play(_motherAnimator, GameAnimations.MotherAttack3);
                        
                        break;
                }
            };
            PlayerOnHit deathAnimation = i =>
            {
                switch (i)
                {
                    case 1:
                        Blood(0);
                        BlurSet(1);
                        _stepmotherController.playSound.PlayRand("panKill");
                        Play(_playerAnimation, GameAnimations.PlayerDie3);
                        
                        break;
                    case 2: 
                        Blood(2);
                        BlurSet(4);
                        _stepmotherController.playSound.PlayRand("panKill");
                        Invoke("PlayerGameOver", 3f);
                        break;
                }
            };
            
            onPlease = attackAnimation;
            onHurt = deathAnimation;
            _stepmotherController.onHitDelegate = (num) =>
            {
                deathAnimation(1);
                _stepmotherController.onHitDelegate = null;
            };

            attackAnimation(1);
        }

        /// <summary>
        /// Levels 0 to 4 scale the damage overlay: the red plane's alpha is level × 0.25, the blur
        /// amount level × 1.25 and the filter height level + 1, so level 3 gives alpha 0.75, blur
        /// 3.75 and height 4. Level 0 and low-end devices switch the blur off, but the red plane
        /// still follows the level; any other number changes nothing.
        /// </summary>
        public void BlurSet(int lvl)
        {
            switch (lvl)
            {
                case 0:
                    JackUtils.ControllEnabled(mobBlur, false);
                    _redPlane.alpha = 0;
                break;
                case 1:
                    if (LowDeviceFeature.inst.value)
                    {
                        JackUtils.ControllEnabled(mobBlur, false);
                    }
                    else
                    {
                        JackUtils.ControllEnabled(mobBlur, true);
                        mobBlur.BlurAmount = 1.25f;
                        mobBlur.FilterHeight = 2;
                        mobBlur.FilterHeight = 2;
                    }
                    _redPlane.alpha = 0.25f;
                break;
                case 2:
                    if (LowDeviceFeature.inst.value)
                    {
                        JackUtils.ControllEnabled(mobBlur, false);
                    }
                    else
                    {
                        JackUtils.ControllEnabled(mobBlur, true);
                        mobBlur.BlurAmount = 2.5f;
                        mobBlur.FilterHeight = 3;
                        mobBlur.FilterHeight = 3;
                    }
                    _redPlane.alpha = 0.5f;
                break;
                case 3:
                    if (LowDeviceFeature.inst.value)
                    {
                        JackUtils.ControllEnabled(mobBlur, false);
                    }
                    else
                    {
                        JackUtils.ControllEnabled(mobBlur, true);
                        mobBlur.BlurAmount = 3.75f;
                        mobBlur.FilterHeight = 4;
                        mobBlur.FilterHeight = 4;
                    }
                    _redPlane.alpha = 0.75f;
                break;
                case 4:
                    if (LowDeviceFeature.inst.value)
                    {
                        JackUtils.ControllEnabled(mobBlur, false);
                    }
                    else
                    {
                        JackUtils.ControllEnabled(mobBlur, true);
                        mobBlur.BlurAmount = 5f;
                        mobBlur.FilterHeight = 5;
                        mobBlur.FilterHeight = 5;
                    }
                    _redPlane.alpha = 1;
                break;
            }
        }

        /// <summary>
        /// Only switches one blood object on, and BloodClear turns them all off again; an index
        /// past the end of the list throws.
        /// </summary>
        public void Blood(int i)
        {
            JackUtils.ControllActive(blood[i], true);
        }

        public void BloodClear()
        {
            blood.ForEach(b => JackUtils.ControllActive(b, false));
        }

        /// <summary>
        /// Forwards a step number to the handler the current sequence installed; with no handler
        /// installed the call does nothing.
        /// </summary>
        public void HitMePlease(int num)
        {
            if (onPlease != null)
                onPlease(num);
        }

        public void MakeMeHurt(int num)
        {
            if (onHurt != null)
                onHurt(num);
        }
    }
}
