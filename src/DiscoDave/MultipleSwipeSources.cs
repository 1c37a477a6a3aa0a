/*
 * Polls the sources in order and returns the first swipe that has a value. Sources after it are
 * not polled that call.
 */
namespace DiscoDave
{
	public class MultipleSwipeSources : ISwipeSource
	{
		private ISwipeSource[] _sources;
		private Swipe EMPTY = new Swipe();

		public MultipleSwipeSources(params ISwipeSource[] sources)
		{
			_sources = sources;
		}

		public Swipe Update ()
		{
			foreach(var source in _sources){
				var result = source.Update();
				if(result.HasValue){
					return result;
				}
			}

			return EMPTY;
		}
	}
}
