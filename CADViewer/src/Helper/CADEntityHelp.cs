/*
 * Compares CAD entities and entity lists, and copies an entity collection into new entities of the
 * same runtime types. AreEntityListsEqual pairs items by index and calls AreEntitiesEqual on each
 * pair. That method first checks properties common to all entities, then the fields of the
 * matching type, and otherwise falls back to the bounding-box centre. Child entities and several
 * collections are compared by count only, so the result is a shallow comparison.
 */
using System.Linq;
using System.Windows.Forms.VisualStyles;
using CADImport;

namespace CADViewer.Helper
{
    public class CADEntityHelp
    {
        /// <summary>
        /// 对比集合内容是否相同
        /// </summary>
        /// <param name="firstEntities">第一个对象</param>
        /// <param name="secondEntities">第二个对象</param>
        /// <returns></returns>
        public static bool AreEntityListsEqual(System.Collections.Generic.List<CADEntity> firstEntities, System.Collections.Generic.List<CADEntity> secondEntities)
        {
            // Both lists must be non-null, since Count is read directly. Lists of different
            // lengths are unequal at once.
            if (firstEntities.Count != secondEntities.Count) return false;

            for (int i = 0; i < firstEntities.Count; i++)
            {
                // Pairs are compared by position, so the same entities in another order count as
                // different. The loop stops at the first unequal pair, and two empty lists end up
                // equal.
                if (!AreEntitiesEqual(firstEntities[i], secondEntities[i])) return false;
            }

            return true;
        }

        /// <summary>
        /// 对比两个是否相同
        /// </summary>
        /// <param name="firstEntity">第一个对象</param>
        /// <param name="secondEntity">第二个对象</param>
        /// <returns></returns>
        public static bool AreEntitiesEqual(CADEntity firstEntity, CADEntity secondEntity)
        {
            // 如果两个对象的类型或基本属性不同，直接返回 false
            if (firstEntity.GetType() != secondEntity.GetType() ||
                firstEntity.EntType != secondEntity.EntType ||
                firstEntity.EntName != secondEntity.EntName ||
                firstEntity.Count != secondEntity.Count ||
                firstEntity.Entities?.Count() != secondEntity.Entities?.Count() ||
                firstEntity.LineWeight != secondEntity.LineWeight ||
                firstEntity.Color != secondEntity.Color)
            {
                // Child entities are compared by count only. Null on both sides counts as equal,
                // but null against an empty sequence does not: null != 0 is true, so the pair is
                // rejected.
                return false;
            }

            #region 分类型对比

            // The runtime types already match, so each inner type test succeeds whenever its outer
            // one does, and the branch's result is final. A type matched by an earlier branch
            // never reaches a later one.
            if (firstEntity is CADCircle firstCircle)
            {
                if (secondEntity is CADCircle secondCircle)
                {
                    // Line weight was already checked above, so centre point and radius decide
                    // here. Doubles are compared exactly, so values that differ only by rounding
                    // count as different.
                    return firstCircle.LineWeight == secondCircle.LineWeight &&
                                     firstCircle.Point == secondCircle.Point &&
                                     firstCircle.Radius == secondCircle.Radius;
                }
            }
            else if (firstEntity is CADArc firstArc)
            {
                if (secondEntity is CADArc secondArc)
                {
                    // SequenceEqual compares the point lists element by element, in order.
                    return firstArc.StartPoint == secondArc.StartPoint &&
                                     firstArc.EndPoint == secondArc.EndPoint &&
                                     firstArc.Point == secondArc.Point &&
                                     firstArc.PolyPoints.SequenceEqual(secondArc.PolyPoints);
                }
            }
            else if (firstEntity is CADProxy firstProxy)
            {
                if (secondEntity is CADProxy secondProxy)
                {
                    // Proxies compare their point and how many sub-entity property sets they have,
                    // not the contents of those sets.
                    return firstProxy.Point == secondProxy.Point &&
                                     firstProxy.SubEntitiesProps.Count == secondProxy.SubEntitiesProps.Count;
                }
            }
            else if (firstEntity is CADSpline firstSpline)
            {
                if (secondEntity is CADSpline secondSpline)
                {
                    // Weights and knots are compared by count, not by value. Two splines with
                    // equal counts but different knot values pass.
                    return firstSpline.Point == secondSpline.Point &&
                                     firstSpline.Weights.Count == secondSpline.Weights.Count &&
                                     firstSpline.FitCount == secondSpline.FitCount &&
                                     firstSpline.Knots.Count == secondSpline.Knots.Count &&
                                     firstSpline.ControlCount == secondSpline.ControlCount;
                }
            }
            else if (firstEntity is CADEllipse firstEllipse)
            {
                if (secondEntity is CADEllipse secondEllipse)
                {
                    return firstEllipse.Point == secondEllipse.Point &&
                                     firstEllipse.PolyPoints.SequenceEqual(secondEllipse.PolyPoints);
                }
            }
            else if (firstEntity is CADLeader firstCADLeader)
            {
                if (secondEntity is CADLeader secondCADLeader)
                {
                    return firstCADLeader.Point == secondCADLeader.Point &&
                                     firstCADLeader.PolyPoints.SequenceEqual(secondCADLeader.PolyPoints);
                }
            }
            else if (firstEntity is CADPolyLine firstPolyLine)
            {
                if (secondEntity is CADPolyLine secondPolyLine)
                {
                    // Vertices are compared by count, with the box centre standing in for their
                    // positions. A change that keeps both the vertex count and the centre goes
                    // unnoticed.
                    return firstPolyLine.Point == secondPolyLine.Point &&
                                     firstPolyLine.Box.Center == secondPolyLine.Box.Center &&
                                     firstPolyLine.Vertexes.Count() == secondPolyLine.Vertexes.Count();
                }
            }
            else if (firstEntity is CADViewPort firstCADViewPort)
            {
                if (secondEntity is CADViewPort secondCADViewPort)
                {
                    // The viewport counts as equal when these three sizes match; nothing else of
                    // it is compared past the base checks.
                    return firstCADViewPort.PSpaceWidth == secondCADViewPort.PSpaceWidth &&
                                     firstCADViewPort.PSpaceHeight == secondCADViewPort.PSpaceHeight &&
                                     firstCADViewPort.MSpaceHeight == secondCADViewPort.MSpaceHeight;
                }
            }
            else if (firstEntity is CADWipeout firstCADWipeout)
            {
                if (secondEntity is CADWipeout secondCADWipeout)
                {
                    // Clip points are compared in order, together with both vectors and the size.
                    return firstCADWipeout.UVector == secondCADWipeout.UVector &&
                                     firstCADWipeout.VVector == secondCADWipeout.VVector &&
                                     firstCADWipeout.Size == secondCADWipeout.Size &&
                                     firstCADWipeout.ClipPoints.SequenceEqual(secondCADWipeout.ClipPoints);
                }
            }

            #endregion 分类型对比

            
            // Types with no branch above that pass the base checks are judged by bounding-box
            // centre alone.
            return firstEntity.Box.Center == secondEntity.Box.Center;
        }

        /// <summary>
        /// 复制对象
        /// </summary>
        /// <param name="cADEntities">旧对象</param>
        /// <returns></returns>
        public static CADEntityCollection CopyEntities(CADEntityCollection cADEntities)
        {
            // Each copy is a new instance of the source entity's runtime type, made with its
            // parameterless constructor and filled by AssignEntity. A type without a public
            // parameterless constructor makes CreateInstance throw.
            CADEntityCollection copyEntitys = new CADEntityCollection();
            foreach (CADEntity entity in cADEntities)
            {
                var tempEntity = System.Activator.CreateInstance(entity.GetType()) as CADEntity;
                tempEntity.AssignEntity(entity);
                copyEntitys.Add(tempEntity);
            }
            // The copies are added in the order the source collection enumerates.
            return copyEntitys;
        }
    }

}
