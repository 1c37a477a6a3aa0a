/*
 * One round of the game. Start builds the selected character, switches the environment to its
 * theme, plays the theme's music and runs a loop on the shared coroutine host. Each frame swipes
 * from the keyboard and the mouse become board moves, and the character bounces; its events and the
 * swipes reach the tutorial. Landing on the target colour scores the combo, which grows while the
 * character moved during the jump and falls back to 1 when it stayed; landing on another colour
 * ends the turn. SetSpeed eases the bounce speed, which the tutorial lowers while its panels show.
 */
using System;
using System.Collections;
using Atlas;
using FENBENOR;
using UnityEngine;

namespace DiscoDave
{
	public class Game
	{
		private const float BOARD_TILT = 0f;
		private const float SWIPE_MIN_INCHES = 0.2f;
		private const float JUMP_SECONDS = 1f;

		private Board _board;
		private Coroutines _coroutines;
		private DiscoAudio _audio;
		private bool _debug;

		private ISwipeSource _swipeSource;
		private BoardSwipeSource _boardSwipeSource;

		private ITutorial _tutorial;
		private Character _character;
		private Coroutine _loop;
		private Coroutine _speedChange;
		private float _speed;
		private bool _movedThisJump;

		public Game(Board board, Coroutines coroutines, DiscoAudio audio, bool debug)
		{
			_board = board;
			_coroutines = coroutines;
			_audio = audio;
			_debug = debug;

			var ids = new IdSource();
			_swipeSource = new MultipleSwipeSources(new KeyboardSwipe(ids), MouseSwipe.ResolutionIndependent(ids, SWIPE_MIN_INCHES));
			_boardSwipeSource = new BoardSwipeSource(BOARD_TILT);

			Status = new GameStatus();
			_board.gameObject.SetActive(false);
		}

		public GameStatus Status { get; private set; }

		public bool ShowingComboHint { get; private set; }

		/// <summary>
		/// Raised when the character lands on a wrong colour.
		/// </summary>
		public event Action OnTurnEnded = () => { };

		public void Start()
		{
			var playerProfile = AtlasExtensions.Resolve<PlayerProfile>();
			var gameData = AtlasExtensions.Resolve<GameData>();
			_tutorial = AtlasExtensions.Resolve<ITutorial>();

			// The board is active before the theme changes, as the theme's SpectrumProcessor looks
			// for it.
			_board.gameObject.SetActive(true);
			var characterDef = gameData.GetCharacterDefById(playerProfile.SelectedCharacterId);
			AtlasExtensions.Resolve<DiscoEnvironment>().GameTheme = characterDef.Theme;
			_character = gameData.BuildCharacter(characterDef);

			Status = new GameStatus();
			_speed = 1;
			_character.PlaceAt(Board.SIZE / 2, Board.SIZE / 2);
			_board.NextTarget(_character.X, _character.Z);
			// The first landing counts where the character starts.
			_board.TargetTile(_character.X, _character.Z);

			_audio.PlayMainMusic();
			_loop = _coroutines.StartCoroutine(Loop());
			_tutorial.Consume(TutorialEvents.GameStarted);
		}

		/// <summary>
		/// Continues the round after a wrong landing, keeping the score.
		/// </summary>
		public void Revive()
		{
			Status.Combo = 0;
			_character.PlaceAt(_character.X, _character.Z);
			_board.TargetTile(_character.X, _character.Z);
			_loop = _coroutines.StartCoroutine(Loop());
		}

		public void Stop()
		{
			_coroutines.StopCoroutine(_loop);
			_loop = null;
			if (_character != null) {
				UnityEngine.Object.Destroy(_character.gameObject);
				_character = null;
			}
			ShowingComboHint = false;
			_board.gameObject.SetActive(false);
		}

		public void SetSpeed(float target, float seconds)
		{
			_coroutines.StopCoroutine(_speedChange);
			_speedChange = _coroutines.StartCoroutine(EaseSpeed(target, seconds));
		}

		public void TriggerComboHint()
		{
			ShowingComboHint = true;
		}

		public void CloseComboHint()
		{
			ShowingComboHint = false;
		}

		private IEnumerator EaseSpeed(float target, float seconds)
		{
			var from = _speed;
			for (float t = 0; t < seconds; t += Time.deltaTime) {
				_speed = Mathf.Lerp(from, target, t / seconds);
				yield return null;
			}
			_speed = target;
		}

		private IEnumerator Loop()
		{
			while (true) {
				// A paused game (time scale 0) takes no input.
				if (Time.timeScale > 0) {
					HandleInput();
				}

				foreach (var characterEvent in _character.Bounce(Time.deltaTime * _speed / JUMP_SECONDS)) {
					if (characterEvent == CharacterEvent.DaveHitGround && !Land()) {
						_loop = null;
						OnTurnEnded();
						yield break;
					}
					_tutorial.Consume(TutorialEventTranslator.Translate(characterEvent));
				}

				_character.transform.position = _board.TilePosition(_character.X, _character.Z) + Vector3.up * _character.Height;
				yield return null;
			}
		}

		private void HandleInput()
		{
			var swipe = _boardSwipeSource.Update(_swipeSource.Update());
			if (swipe.HasValue) {
				_tutorial.Consume(TutorialEvents.UserSwiped);
				if (_character.Move(swipe.Direction, Board.SIZE)) {
					_movedThisJump = true;
					_tutorial.Consume(TutorialEventTranslator.Translate(CharacterEvent.DaveMoved));
				}
			}
		}

		private bool Land()
		{
			var onTarget = _board.ColorAt(_character.X, _character.Z) == _board.TargetColor;
			if (_debug) {
				Debug.Log("landed on " + _character.X + "," + _character.Z + (onTarget ? ": target" : ": wrong colour"));
			}
			if (!onTarget) {
				return false;
			}

			Status.Combo = _movedThisJump ? Status.Combo + 1 : 1;
			Status.Score += Status.Combo;
			_movedThisJump = false;

			_board.Highlight();
			_board.NextTarget(_character.X, _character.Z);
			return true;
		}
	}
}
