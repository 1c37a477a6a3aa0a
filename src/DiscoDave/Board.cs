/*
 * The dance floor the character bounces on: SIZE x SIZE tiles, each painted one of the palette
 * colours. After each landing the tiles are repainted and the target colour is taken from a tile the
 * character can reach with one move. The target colour is handed each frame to the active theme's
 * SpectrumProcessor, which registers itself here.
 */
using UnityEngine;

namespace DiscoDave
{
	public class Board : MonoBehaviour
	{
		public const int SIZE = 3;

		[SerializeField]
		private Color[] _palette;

		/// <summary>
		/// SIZE * SIZE tile renderers, row by row along Z.
		/// </summary>
		[SerializeField]
		private Renderer[] _tiles;

		private SpectrumProcessor _spectrumProcessor;

		public Color TargetColor { get; private set; }

		public void SetSpectrumProcessor(SpectrumProcessor spectrumProcessor)
		{
			_spectrumProcessor = spectrumProcessor;
		}

		public Color ColorAt(int x, int z)
		{
			return Tile(x, z).material.color;
		}

		public Vector3 TilePosition(int x, int z)
		{
			return Tile(x, z).transform.position;
		}

		/// <summary>
		/// Target is the colour of the given tile, without repainting.
		/// </summary>
		public void TargetTile(int x, int z)
		{
			TargetColor = ColorAt(x, z);
		}

		/// <summary>
		/// Repaints every tile and targets the colour of the tile at (x, z) or of one next to it.
		/// </summary>
		public void NextTarget(int x, int z)
		{
			foreach (var tile in _tiles)
			{
				tile.material.color = _palette[Random.Range(0, _palette.Length)];
			}

			var step = Random.Range(0, 5);
			var tx = Mathf.Clamp(x + (step == 1 ? 1 : step == 2 ? -1 : 0), 0, SIZE - 1);
			var tz = Mathf.Clamp(z + (step == 3 ? 1 : step == 4 ? -1 : 0), 0, SIZE - 1);
			TargetTile(tx, tz);
		}

		public void Highlight()
		{
			if (_spectrumProcessor != null)
			{
				_spectrumProcessor.HighlightVisuals();
			}
		}

		/// <summary>
		/// Forwarded from Update, after the processor's Start has collected its visuals.
		/// </summary>
		private void Update()
		{
			if (_spectrumProcessor != null)
			{
				_spectrumProcessor.SetColor(TargetColor);
			}
		}

		private Renderer Tile(int x, int z)
		{
			return _tiles[z * SIZE + x];
		}
	}
}
