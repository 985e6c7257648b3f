/*
 * TP must derive from the point type in its constraint and have a public parameterless
 * constructor; the single method returns an ODHeader<TP>.
 */
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.Args;
using PointMap.Geometry;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IODFeatureService<TP> where TP : PrivoraPoint, new()
    {
        ODHeader<TP> AddPointsByAreaShapeFile(AddPointsByAreaShapeFileArgs addPointsByAreaShapeFileArgs);
    }
}
