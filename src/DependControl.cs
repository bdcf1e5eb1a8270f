/*
 * Keeps an in-memory tree of named dependency entries. Begin fills the tree from XML text, and
 * Over writes it to Assets/ClientVersion/Depend.xml and then clears it. Each top-level entry and
 * each nested child is a DependInfo whose children are keyed by name, so one XML shape goes in
 * through Begin and comes back out through Over. The query methods read only that tree.
 * FindAllDownLoadDepends walks from one name to its direct children, then on to other top-level
 * entries that share those children, and FindBundleDepends gathers the Leaf-typed names under one
 * entry.
 */
using System.IO;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Holds a dependency tree keyed by file name. Begin merges XML text into it, Over saves the
/// tree to Depend.xml and then empties it.
/// </summary>
public class DependControl : Singleton<DependControl>
{
    /// <summary>
    /// Both paths are relative, so they resolve against the process working directory.
    /// </summary>
    private const string _pathName = "Assets/ClientVersion/";
    private const string _DependXml = "Assets/ClientVersion/Depend.xml";

    /// <summary>
    /// Key为文件全名（与依赖关系xml文件相对应），Value为依赖信息
    /// </summary>
    private Dictionary<string, DependInfo> _dictDepends = new Dictionary<string, DependInfo>();

    public DependControl()
        : base()
    {
    }

    #region 外部接口

    /// <summary>
    /// 开始读入需要的依赖信息
    /// </summary>
    /// <param name="xmlfile"></param>
    public void Begin(string xmlfile = "")
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xmlfile);

        // Only a document element named Root is read; any other root element leaves the tree
        // unchanged.
        XmlNode xmlRoot = xmlDoc.SelectSingleNode("Root");
        if (xmlRoot == null)
            return;

        XmlNodeList xmlNodeList = xmlRoot.ChildNodes;
        foreach (XmlNode childNode in xmlNodeList)
        {
            XmlElement xmlEle = (XmlElement)childNode;
            // A name already in the tree, whether from this text or an earlier Begin, is skipped
            // together with its whole subtree, so the first entry for a name wins. Example: two
            // File elements named a.ab keep only the first one's Type and children.
            if (!_dictDepends.ContainsKey(xmlEle.GetAttribute("Name")))
            {
                DependInfo dpInfo = new DependInfo(xmlEle.GetAttribute("Name"));
                dpInfo._Type = xmlEle.GetAttribute("Type");
                _dictDepends.Add(xmlEle.GetAttribute("Name"), dpInfo);

                XmlNodeList childXmlNodeList = xmlEle.ChildNodes;
                AppendXmlChild(childXmlNodeList, dpInfo);
            }
        }
    }

    /// <summary>
    /// 增加子节点
    /// </summary>
    /// <param name="childNodes"></param>
    /// <param name="parent"></param>
    private void AppendXmlChild(XmlNodeList childNodes, DependInfo parent)
    {
        // Duplicates are checked only among siblings, so one name can sit under several parents,
        // each as its own DependInfo.
        foreach (XmlNode childNode in childNodes)
        {
            XmlElement childXmlEle = (XmlElement)childNode;
            if (!parent._dictDepends.ContainsKey(childXmlEle.GetAttribute("Name")))
            {
                DependInfo childDpInfo = new DependInfo(childXmlEle.GetAttribute("Name"));
                childDpInfo._Type = childXmlEle.GetAttribute("Type");
                parent._dictDepends.Add(childXmlEle.GetAttribute("Name"), childDpInfo);

                XmlNodeList childXmlNodeList = childXmlEle.ChildNodes;
                AppendXmlChild(childXmlNodeList, childDpInfo);
            }
        }
    }

    /// <summary>
    /// 结束写入依赖信息
    /// </summary>
    public void Over()
    {
        if (!Directory.Exists(_pathName))
        {
            Directory.CreateDirectory(_pathName);
        }

        //以下创建xml并赋值
        XmlDocument xmlDoc = new XmlDocument();
        XmlNode xmlDecNode = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, string.Empty, string.Empty);
        xmlDoc.AppendChild(xmlDecNode);

        XmlElement xmlRootEle = xmlDoc.CreateElement("Root");
        xmlDoc.AppendChild(xmlRootEle);

        // Writes the shape Begin reads back: Root, then File elements with Name and Type,
        // nested for children.
        foreach (KeyValuePair<string, DependInfo> kvp in _dictDepends)
        {
            DependInfo dpInfo = kvp.Value;
            XmlElement xmlEle = xmlDoc.CreateElement("File");

            xmlEle.SetAttribute("Type", dpInfo._Type);
            xmlEle.SetAttribute("Name", dpInfo._resName);
            xmlRootEle.AppendChild(xmlEle);
            AddChildDependInfo(dpInfo, xmlEle, xmlDoc);
        }

        // Save replaces any existing Depend.xml, so the file holds the entries gathered since the
        // previous Over.
        xmlDoc.Save(_DependXml);

        // Emptied after saving, so lookups after Over find nothing until Begin runs again.
        _dictDepends.Clear();
    }

    private void AddChildDependInfo(DependInfo dpInfo, XmlElement parent, XmlDocument xd)
    {
        foreach (KeyValuePair<string, DependInfo> kvp in dpInfo._dictDepends)
        {
            DependInfo childDpInfo = kvp.Value;
            XmlElement xmlEle = xd.CreateElement("File");
            xmlEle.SetAttribute("Name", childDpInfo._resName);
            xmlEle.SetAttribute("Type", childDpInfo._Type);
            parent.AppendChild(xmlEle);
            AddChildDependInfo(childDpInfo, xmlEle, xd);
        }
    }
    #endregion

    /// <summary>
    /// 找到所有依赖此节点的节点
    /// </summary>
    /// <param name="assetList"></param>
    /// <returns></returns>
    List<string> FindBeDepended(List<string> assetList)
    {
        // For each name in assetList, this scans every top-level entry and returns the names of
        // those whose direct children include it; deeper descendants are not matched. A null or
        // empty list gives null. Example: entries A{x,y} and B{x} with input [x] give [A, B]. An
        // entry is added once per matching input name, so the result can hold repeats.
        Debug.Log("---------FindBeDepended---------");
        List<string> retList = null;
        if ((assetList != null) && (assetList.Count > 0))
        {
            retList = new List<string>();

            //遍历每一个提交的文件
            foreach (string bResName in assetList)
            {

                foreach (KeyValuePair<string, DependInfo> kvp in _dictDepends)
                {
                    DependInfo dpInfo = kvp.Value;

                    foreach (KeyValuePair<string, DependInfo> temKvp in dpInfo._dictDepends)
                    {
                        if (bResName == temKvp.Key)
                        {
                            Debug.Log("被依赖###:" + temKvp.Key);
                            retList.Add(dpInfo._resName);
                        }
                    }
                }
            }
        }
        return retList;
    }

    /// <summary>
    /// 查找依赖的叶子
    /// </summary>
    /// <param name="nodeList"></param>
    /// <param name="allAssetList"></param>
    private void DoFindAllDownLoadDepends(List<string> nodeList, List<string> allAssetList)
    {
        // This adds each name in nodeList that is not yet in allAssetList, plus that name's direct
        // children. It then asks FindBeDepended which top-level entries share any of those
        // children and repeats on them. The shared allAssetList both gathers the result and blocks
        // revisits.
        Debug.Log("--DoFindAllDownLoadDepends--");
        //所有下载文件
        if (allAssetList == null)
        {
            allAssetList = new List<string>();
        }

        // leafList holds only the children found in this call, so it is empty once every node in
        // nodeList was already collected.
        List<string> leafList = new List<string>();
        //遍历每一个现有的资源，获得所有的叶子		
        if ((nodeList != null) && (nodeList.Count > 0))
        {
            foreach (string bResName in nodeList)
            {
                if (allAssetList.Contains(bResName))
                    continue;

                allAssetList.Add(bResName);
                // A name that is not a top-level key has no children to add.
                DependInfo dependInfo;
                if (!_dictDepends.TryGetValue(bResName, out dependInfo))
                    continue;
                foreach (KeyValuePair<string, DependInfo> temKvp in dependInfo._dictDepends)
                {
                    Debug.Log("所有叶子###:" + temKvp.Key);
                    if (!leafList.Contains(temKvp.Key))
                    {
                        leafList.Add(temKvp.Key);
                    }

                    if (!allAssetList.Contains(temKvp.Key))
                    {
                        allAssetList.Add(temKvp.Key);
                    }
                }
            }
        }

        //现阶段设置为可以递归查找被依赖的关系，查找最大
        List<string> findedList = FindBeDepended(leafList);
        // The walk ends when no new node is added, because leafList is then empty and
        // FindBeDepended returns null. Trace with A{x} and B{x}, starting from [A]: the list
        // becomes [A, x]. The leaf x points back to A and B, so B is added. In the next call A and
        // B are both known, leafList stays empty, and the result is [A, x, B].
        if (findedList != null && findedList.Count > 0)
        {
            DoFindAllDownLoadDepends(findedList, allAssetList);
        }
    }

    /// <summary>
    /// 查找资源依赖
    /// </summary>
    /// <param name="asset"></param>
    public List<string> FindAllDownLoadDepends(string asset)
    {
        Debug.Log("-----FindAllDownLoadDepends-----");
        // The result starts with asset itself. If asset is not a top-level key, it is the only
        // element.
        List<string> allHadyList = new List<string>();
        List<string> nodeList;
        List<string> temp_nodeList = new List<string>();
        temp_nodeList.Add(asset);
        nodeList = temp_nodeList;
        DoFindAllDownLoadDepends(nodeList, allHadyList);

        return allHadyList;
    }

    /// <summary>
    /// 找到当前Bundle下的所有资源列表
    /// </summary>
    /// <param name="asset"></param>
    /// <returns></returns>
    public List<string> FindBundleDepends(string asset)
    {
        // This returns null when asset is not a top-level key, and an empty list when it is one
        // but has no Leaf descendants.
        List<string> bundlePkList = null;
        if (_dictDepends.ContainsKey(asset))
        {
            bundlePkList = new List<string>();
            DependInfo dpInfo = _dictDepends[asset];
            FindBundleDepends(dpInfo, bundlePkList);
        }
        return bundlePkList;
    }

    /// <summary>
    /// 递归拿下当前文件夹的子文件
    /// </summary>
    /// <param name="dpInfo"></param>
    /// <param name="bds"></param>
    private void FindBundleDepends(DependInfo dpInfo, List<string> bds)
    {
        foreach (KeyValuePair<string, DependInfo> temKvp in dpInfo._dictDepends)
        {
            // Any child whose Type is not exactly "Leaf" is descended into; only Leaf names are
            // collected, each once, and a Leaf's own children are not visited. Example:
            // A{sub(ab){l1 Leaf}, l2 Leaf} gives [l1, l2].
            if (temKvp.Value._Type != "Leaf")
            {
                FindBundleDepends(temKvp.Value, bds);
            }
            else
            {
                if (!bds.Contains(temKvp.Key))
                {
                    bds.Add(temKvp.Key);
                }
            }
        }
    }
}
