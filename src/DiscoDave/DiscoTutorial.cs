/*
 * Runs the first-play tutorial as an ordered queue of steps, each pairing a TutorialEvent with an
 * action. Events reach DiscoTutorial.Consume, and character events are first mapped by
 * TutorialEventTranslator. Only the step at the head fires, and only on a matching event, so other
 * events are dropped rather than skipping ahead. The steps push tutorial panels onto the screen
 * stack and slow the game to speed 0.05 while a panel shows. A swipe brings the game back to speed
 * 1, and the final step marks the tutorial as played.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FENBENOR;
using UnityEngine;

namespace DiscoDave
{
	public static class TutorialEvents
	{
		/// <summary>
		/// This is the translator's fallback for unmapped character events, and no step waits for
		/// it.
		/// </summary>
		public static TutorialEvent Empty = new TutorialEvent(string.Empty);
		public static TutorialEvent GameStarted = new TutorialEvent("game-started");
		public static TutorialEvent DaveHitGround = new TutorialEvent("dave-hit-ground");
		public static TutorialEvent DaveAtMaxHeight = new TutorialEvent("dave-is-high");
		public static TutorialEvent DaveMoved = new TutorialEvent("dave-moved");
		public static TutorialEvent UserSwiped = new TutorialEvent("user-swiped");
		public static TutorialEvent TutorialColorTimeout = new TutorialEvent("color-timeout");
		public static TutorialEvent TutorialComboTimeout = new TutorialEvent("combo-timeout");
	}

	public struct TutorialStep
	{
		/// <summary>
		/// Chaining to this() lets the struct constructor assign auto-properties.
		/// </summary>
		public TutorialStep (TutorialEvent evnt, Action action) : this()
		{
			TutorialEvent = evnt;
			this.Action = action;
		}

		public TutorialEvent TutorialEvent {
			get;
			private set;
		}

		public Action Action {
			get;
			private set;
		}
	}

	public class EventedTutorial : ITutorial
	{
		private Queue<TutorialStep> _expectedEvents;

		public EventedTutorial(IEnumerable<TutorialStep> handlers)
		{
			_expectedEvents = new Queue<TutorialStep>(handlers);
			// Length is fixed at construction while Count shrinks as steps are consumed, and
			// DiscoTutorial compares the two to detect a partly played run.
			this.Length = handlers.Count();
		}

		public int Length {
			get;
			private set;
		}

		public int Count {
			get {
				return _expectedEvents.Count;
			}
		}

		public void Consume(TutorialEvent evnt)
		{
			if(_expectedEvents.Count > 0){
				var step = _expectedEvents.Peek();
				if(step.TutorialEvent.Equals(evnt)){
					// The action runs before the dequeue, so a step whose action throws stays at
					// the head.
					step.Action.Invoke();
					_expectedEvents.Dequeue();
				}
			}
		}
	}

	public static class TutorialEventTranslator
	{
		private static Dictionary<CharacterEvent, TutorialEvent> _characterEvents;

		static TutorialEventTranslator()
		{
			_characterEvents = new Dictionary<CharacterEvent, TutorialEvent>();
			_characterEvents.Add(CharacterEvent.DaveHitGround, TutorialEvents.DaveHitGround);
			_characterEvents.Add(CharacterEvent.DaveAtMaxHeight, TutorialEvents.DaveAtMaxHeight);
			_characterEvents.Add(CharacterEvent.DaveMoved, TutorialEvents.DaveMoved);
		}

		public static TutorialEvent Translate(CharacterEvent cevent)
		{
			var e = TutorialEvents.Empty;
			if(!_characterEvents.TryGetValue(cevent, out e)){
				e = TutorialEvents.Empty;
			}
			return e;
		}
	}

	public class DiscoTutorial : ITutorial
	{
		private Game _game;
		private Coroutines _coroutines;
		private ScreenStack _screenStack;
		private PlayerProfile _playerProfile;

		private EventedTutorial _eventedTutorial;

		public DiscoTutorial(Game game, PlayerProfile playerProfile, ScreenStack screenStack, Coroutines coroutines)
		{
			_game = game;
			_playerProfile = playerProfile;
			_screenStack = screenStack;
			_coroutines = coroutines;

			_eventedTutorial = new EventedTutorial(TutorialSteps());
		}

		private IEnumerable<TutorialStep> TutorialSteps()
		{
			var noAction = new Action(()=>{});
			// This step is placed in the sequence twice, and both copies wait for a swipe and
			// restore speed 1.
			var hideTutorialGraph = new TutorialStep(TutorialEvents.UserSwiped, UnpauseGame);

			var startInput = new TutorialStep(TutorialEvents.GameStarted, ShowInput);
			var inputToColors =  new TutorialStep(TutorialEvents.DaveHitGround, PopInputShowColors);
			var colorsToCombos =  new TutorialStep(TutorialEvents.DaveHitGround, PopColorsShowCombos);
			var removeCombos =  new TutorialStep(TutorialEvents.DaveHitGround, CloseCombos);

			// This step has no action. It only keeps the final swipe step from firing until the
			// character first reaches its maximum height.
			var asteroidFlyby = new TutorialStep(TutorialEvents.DaveAtMaxHeight, noAction);
			var removeInputGraph = new TutorialStep(TutorialEvents.UserSwiped, ()=>{
				_playerProfile.PlayedTutorial = true;
				((GameplayScreen)_screenStack.Get(Screens.Gameplay)).SetPauseVisibility(true); 
			});
			// Traced: GameStarted shows the controls panel at speed 1 and hides pause. The first
			// ground hit swaps it for the rules panel at 0.05. A swipe restores speed 1. The next
			// ground hit swaps in the combos panel at 0.05 with the combo hint, and another swipe
			// restores speed. A ground hit then closes the combos panel. After max height, a swipe
			// sets PlayedTutorial and shows pause again.
			return new TutorialStep[]{
				startInput,
				inputToColors,
				hideTutorialGraph,
				colorsToCombos,
				hideTutorialGraph,
				removeCombos,
				asteroidFlyby,
				removeInputGraph
			};
		}

		private void ShowInput(){
			ShowScreen(Screens.TutorialControls, false);
			((GameplayScreen)_screenStack.Get(Screens.Gameplay)).SetPauseVisibility(false);
		}

		private void PopInputShowColors(){
			PopScreen(false);
			ShowScreen(Screens.TutorialRules, true);
		}

		private void PopColorsShowCombos(){
			PopScreen(false);
			ShowScreen(Screens.TutorialCombos, true);
			_game.TriggerComboHint();
		}

		private void UnpauseGame(){
			_game.SetSpeed(1, 0.5f);
		}

		//while the game is running, a tutorial panel is shown
		//the tutorial panel launches the event that will make the game running again
		private void ShowScreen(ScreenId id, bool pauseGame){
			_screenStack.Push(id, new ScreenParams{});

			_game.SetSpeed(pauseGame ? 0.05f : 1, 0.5f);
		}

		private void PopScreen(bool unpauseGame){
			_screenStack.Pop();
			_game.SetSpeed(unpauseGame ? 1 : 0.05f, 0.5f);
		}

		private void CloseCombos(){
			_screenStack.Pop();
			_game.CloseComboHint();
		}

		public void Consume (TutorialEvent evnt)
		{
			//restart on game started if not completed
			var restartTutorialSwitch = _eventedTutorial.Count < _eventedTutorial.Length && _eventedTutorial.Count > 0 && 
				evnt.Equals(TutorialEvents.GameStarted);

			if(restartTutorialSwitch) {
				_eventedTutorial = new EventedTutorial(TutorialSteps());
			}

			_eventedTutorial.Consume(evnt);
		}
	}
}
