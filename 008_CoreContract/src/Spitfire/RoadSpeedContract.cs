/*
 * Adds text speeds to the road speed type; when BothDirection is true, the reverse text returns
 * StringSpeed instead of its stored value.
 */
namespace Core.Contract.Spitfire
{
	public class RoadSpeedContract : Privora.IO.Contract.CIF.Lite.RoadSpeed
	{
		private string _stringReverseSpeed;

		public string StringSpeed
		{
			get; set;
		}

		public string StringReverseSpeed
		{
			get
			{
				if(BothDirection)
				{
					return StringSpeed;
				}
				return _stringReverseSpeed;
			}
			set
			{
				_stringReverseSpeed = value;
			}
		}
	}
}
