/*
 * Parameter object holding only the destination header id.
 */
using Core.Contract.Spitfire.Args;

namespace Core.Contract.Spitfire
{
	public class GetContourPointsParam
	{
		public GetContourPointsParam()
		{
		}

		public int DestinationHeaderId { get; set; }
	}
}
