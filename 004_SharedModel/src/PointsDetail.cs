/*
 * Public fields hold a nullable points total and a UserPoint list.
 */
using System.Collections.Generic;

namespace SharedModel
{
    public class PointsDetail
    {
        public decimal? Points;
        public List<UserPoint> PointsItems;
        public PointsDetail() { }

    }
}
