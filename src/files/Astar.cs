/*
 * Finds a path on a four-way grid with A*. Create builds an AStarManager over a row-major
 * walkability array and opens the start cell. It then repeatedly expands the current node's
 * neighbours and picks the open node with the lowest score, which is step cost plus a Manhattan
 * estimate. The manager creates one Node per cell and caches it in its pool; each Node keeps its
 * state, step cost and parent link. Once the goal is picked, Create walks the chain of parents to
 * fill the caller's list.
 */
using UnityEngine;
using System.Collections.Generic;

public class AStar {
    //点
    public struct sPoint
    {
        public int x;
        public int y;
        public sPoint(int _x, int _y)
        {
            x = _x;
            y = _y;
        }

        public void Set(int _x, int _y)
        {
            x = _x;
            y = _y;
        }
    }

    /// <summary>
    /// 开始计算
    /// </summary>
    public bool Create( bool[] _isMapWalk , int _sx , int _sy , int _gx , int _gy , int _mw , int _mh , List<sPoint> _list )
    {
        // Each call builds a fresh manager, so no node state carries over between searches.
        // _isMapWalk must hold at least _mw * _mh entries.
        AStarManager manager = new AStarManager(_isMapWalk , _gx , _gy , _mw , _mh);
        // Returns null, and the search fails, when the start is outside the map or not walkable.
        Node node = manager.OpenNode(_sx , _sy , 0, null);
        if (node == null)
        {
            return false;
        }
        manager.AddOpenList(node);

        while (true)
        {
            manager.RemoveOpenList(node);
            manager.OpenAround(node);
            // Null here means the open list is empty or every remaining score exceeds the 99999
            // cap, so the goal cannot be reached.
            node = manager.GetSearchMinScoreNode();

            if (node == null)
            {
                return false;
            }

            // The goal is only recognised when it is chosen as the minimum, not when it is first
            // opened by a neighbour.
            if (node.PosX == _gx && node.PosY == _gy)
            {
                manager.RemoveOpenList(node);
                // The list receives cells from the goal back to the start, and it is appended to,
                // not cleared.
                node.GetPath(_list);
                break;
            }
        }
        return true;
    }

    /// <summary>
    /// 节点类
    /// </summary>
    class Node
    {
        public int PosX;        //X坐标
        public int PosY;        //Y坐标
        enum eAStarState        //枚举类型
        {
            None,       //无状态
            Open,       //开
            Close,      //关
        };
        eAStarState state = eAStarState.None;
        public int Cost;        //总Cost
        int v_cost;     //当前点到目标点的估算值cost
        Node parent;

        /// <summary>
        /// 初始化
        /// </summary>
        public Node(int _x, int _y)
        {
            PosX = _x;
            PosY = _y;
        }

        public int GetScore()
        {
            return Cost + v_cost;
        }

        /// <summary>
        /// 计算cost
        /// </summary>
        public void CalcVirtualCost(int _gx, int _gy)
        {
            // Manhattan distance, which matches the four-way moves: at (2,3) with goal (5,1) the
            // estimate is 3 + 2 = 5.
            v_cost = Mathf.Abs(_gx - PosX) + Mathf.Abs(_gy - PosY);
        }

        public bool IsCheckNone()
        {
            return state == eAStarState.None;
        }

        //开节点设置父节点
        public void Open(Node _parent, int _cost)
        {
            state = eAStarState.Open;
            Cost = _cost;
            parent = _parent;
        }

        //关节点
        public void Close()
        {
            state = eAStarState.Close;
        }

        //获取路径
        public void GetPath(List<sPoint> _list)
        {
            _list.Add(new sPoint(PosX, PosY));
            if (parent != null)
            {
                // Recursion depth equals the path length, because each step back calls the
                // parent's GetPath.
                parent.GetPath(_list);
            }
        }
    }

    class AStarManager
    {
        bool[] IsMapWalk;
        int MapWidth;
        int MapHeight;
        List<Node> openList;
        Dictionary<int, Node> nodePool;
        int GoalX;
        int GoalY;

        /// <summary>
        /// 构造函数
        /// </summary>
        public AStarManager(bool[] _isMap , int _gx, int _gy , int _mw , int _mh)
        {
            //赋值
            IsMapWalk = null;
            IsMapWalk = _isMap;
            MapWidth = _mw;
            MapHeight = _mh;
            //初始化
            openList = new List<Node>();
            nodePool = new Dictionary<int, Node>();
            GoalX = _gx;
            GoalY = _gy;
        }

        //获得某点
        public Node GetNode(int _x , int _y)
        {
            // Row-major key, the same layout OpenNode uses to index the walkability array: with
            // width 10, cell (3,2) maps to 23.
            int idx = _y * MapWidth + _x;
            //**查找node是否存在字典中
            if (nodePool.ContainsKey(idx))
            {
                return nodePool[idx];
            }
            //**生成一个节点加入到字典中并返回
            Node node = new Node(_x, _y);
            nodePool[idx] = node;
            // The estimate is computed only once, when the node is created, since the goal is
            // fixed for the whole manager.
            node.CalcVirtualCost(GoalX, GoalY);     //计算cost
            return node;
        }

        public void AddOpenList(Node _node)
        {
            openList.Add(_node);
        }

        public void RemoveOpenList(Node _node)
        {
            openList.Remove(_node);
        }

        public Node OpenNode(int _x , int _y , int _cost, Node _parent)
        {

            // Bounds and walkability are checked before GetNode, so no node is cached for an
            // off-map or blocked cell.
            if (_x < 0 || _x >= MapWidth)
            {
                return null;
            }
            if (_y < 0 || _y >= MapHeight)
            {
                return null;
            }
            if (IsMapWalk[_x + _y * MapWidth] == false)
            {
                return null;
            }
            
            Node node = GetNode(_x, _y);
            //寻找node是否为空节点
            if (node.IsCheckNone() == false) {
                return null;
            }

            // Only cells that were never opened get here, so each cell's cost and parent are fixed
            // by the first neighbour that reaches it.
            node.Open(_parent, _cost);
            AddOpenList(node);

            return node;
        }

        public void OpenAround(Node _parent)
        {
            int x = _parent.PosX;
            int y = _parent.PosY;
            // Every move costs 1, so Cost counts the moves from the start along the parent chain.
            int cost = _parent.Cost + 1;

            OpenNode(x + 1 , y , cost , _parent);
            OpenNode(x - 1 , y , cost , _parent);
            OpenNode(x , y + 1 , cost , _parent);
            OpenNode(x , y - 1 , cost , _parent);
        }

        public Node GetSearchMinScoreNode()
        {
            // The starting values act as a cap, so only nodes scoring at most 99999 can be picked.
            int score = 99999;
            int cost = 99999;
            Node targetNode = null;
            foreach (Node _node in openList)
            {
                int node_score = _node.GetScore();

                if (node_score > score)
                {
                    continue;
                }

                // When scores are equal, the node with the smaller Cost wins, and on a full tie
                // the earlier list entry is kept. For example, two nodes scoring 6 with costs 4
                // then 2 end on the cost-2 node.
                if (node_score == score && _node.Cost >= cost)
                {
                    continue;
                }

                score = node_score;
                cost = _node.Cost;
                targetNode = _node;
            }
            return targetNode;
        }
    }
}
