/*
 * Builds playable characters from character definitions. A definition's model prefab is loaded
 * from Resources by its path and instantiated next to a copy of the holder prefab. The holder's
 * Character component is then initialised with the model's root transform and its four limb
 * transforms, found by name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiscoDave
{
	public class GameData
	{
		private const string LEFT_ARM = "LeftArm";
		private const string RIGHT_ARM = "RightArm";

		private const string LEFT_LEG = "LeftLeg";
		private const string RIGHT_LEG = "RightLeg";

		private IEnumerable<CharacterDef> _allCharacters;
		private Character _characterHolderPrefab;

		public GameData (IEnumerable<CharacterDef> allCharacters, Character characterPrefab)
		{
			_allCharacters = allCharacters;
			_characterHolderPrefab = characterPrefab;
		}
		
		public GameObject PrefabForCharacter (CharacterDef character){
			// Resources.Load returns null when nothing exists at the path, and the as cast gives
			// null when the asset is not a GameObject.
			return Resources.Load(character.PrefabPath) as GameObject;
		}

		public Character BuildCharacter(string characterId){
			var data = GetCharacterDefById(characterId);
			return BuildCharacter(data);
		}

		public CharacterDef GetCharacterDefById(string characterId){
			// Returns the first definition whose Id matches.
			return _allCharacters.FirstOrDefault(x => x.Id.Equals(characterId));
		}
		
		public Character BuildCharacter (CharacterDef data){
			var prefab = PrefabForCharacter(data);
			var instance = GameObject.Instantiate(prefab);
			var holderGO = GameObject.Instantiate(_characterHolderPrefab.gameObject);

			var charHolder = holderGO.GetComponent<Character>();
			
			var mainTransform = instance.transform;
			// Transform.Find with a plain name searches direct children only, and returns null for
			// a missing limb.
			var leftArmF = mainTransform.Find(LEFT_ARM);
			var rightArmF = mainTransform.Find(RIGHT_ARM);
			var leftLegF = mainTransform.Find(LEFT_LEG);
			var rightLegF = mainTransform.Find(RIGHT_LEG);
			
			charHolder.Init (instance.transform, leftArmF, rightArmF, leftLegF, rightLegF);
			
			return charHolder;
		}
	}
}
