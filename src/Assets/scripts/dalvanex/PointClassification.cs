/*
 * Shared integer codes for triangle sides, point-to-line sides and line-intersection results, plus
 * a float tolerance.
 */
namespace Assets.scripts.dalvanex {
    public class PointClassification{

        public const float EPSILON = 0.00001f;

        public const int SIDE_AB = 0;

        public const int SIDE_BC = 1;

        public const int SIDE_CA = 2;

        public const int RIGHT_SIDE = 1;

        public const int LEFT_SIDE = 2;

        public const int ON_LINE = 3;

        public const int COLLINEAR = 0;

        public const int LINES_INTERSECT = 1;

        /// <summary>
        /// The result NavMesh tests line.intersection against before stepping through a side.
        /// </summary>
        public const int SEGMENTS_INTERSECT = 2;

        public const int A_BISECTS_B = 3;

        public const int B_BISECTS_A = 4;

        public const int PARALELL = 5;
        
    }

}
