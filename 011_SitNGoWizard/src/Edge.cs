using System.Collections.Generic;

namespace SitNGoWizard.Poker
{
    /// <summary>
    /// The edge (extra equity hero wants before pushing rather than folding) by position index and
    /// stack in whole big blinds. Nothing is required until the edge editor sets values; EdgeType None
    /// turns the edge off.
    /// </summary>
    public class Edge
    {
        public enum EdgeTypeEnum { None, Table }

        private static Edge _instance;
        private readonly Dictionary<int, double> _edges = new Dictionary<int, double>();

        public static Edge Instance
        {
            get { return _instance ?? (_instance = new Edge()); }
        }

        public EdgeTypeEnum EdgeType { get; set; } = EdgeTypeEnum.Table;

        public double ComputeEdge(int positionIndex, int stackInBigBlinds)
        {
            double edge;
            if (EdgeTypeEnum.None == EdgeType || !_edges.TryGetValue(positionIndex * 1000 + stackInBigBlinds, out edge))
                return 0.0;
            return edge;
        }

        public void SetEdge(int positionIndex, int stackInBigBlinds, double edge)
        {
            _edges[positionIndex * 1000 + stackInBigBlinds] = edge;
        }
    }
}
