/*
 * Draws an on-screen panel of live Unity object counts and offers buttons that dump object lists
 * to text files. Counts from FindObjectsOfType cover only active loaded scene objects.
 * Resources.FindObjectsOfTypeAll also includes assets and inactive objects, so the "Resource"
 * lines can be higher. Everything runs inside OnGUI, so the counts are recomputed on every GUI
 * event. Each button acts in the same call in which it is clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

public class DetectLeaks : MonoBehaviour
{
    //显示界面
    void OnGUI()
    {
        // The fixed 300x350 box at (50,50) holds every label and button placed before EndArea.
        GUILayout.BeginArea(new Rect(50, 50, 300, 350), GUI.skin.box);
        GUILayout.Label("All " + FindObjectsOfType(typeof(UnityEngine.Object)).Length);
        GUILayout.Label("Textures " + FindObjectsOfType(typeof(Texture)).Length);
        GUILayout.Label("Resource Textures " + Resources.FindObjectsOfTypeAll(typeof(Texture)).Length);
        GUILayout.Label("AudioClips " + FindObjectsOfType(typeof(AudioClip)).Length);
        GUILayout.Label("Meshs " + FindObjectsOfType(typeof(Mesh)).Length);
        GUILayout.Label("Materials " + FindObjectsOfType(typeof(Material)).Length);
        GUILayout.Label("GameObjects " + FindObjectsOfType(typeof(GameObject)).Length);
        GUILayout.Label("Resource GameObejcts " + Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length);
        GUILayout.Label("Components " + FindObjectsOfType(typeof(Component)).Length);
        GUILayout.Label("Renderer " + FindObjectsOfType(typeof(Renderer)).Length);

        // The first of the two buttons labelled "Dump Texture" only asks Unity to unload assets
        // that nothing references, which is useful before reading the counts again.
        if (GUILayout.Button("Dump Texture"))
        {
            Resources.UnloadUnusedAssets();
        }

        if (GUILayout.Button("Dump Texture"))
        {
            // Writes one line per texture with name, width and height to a fixed path;
            // FileMode.Create overwrites the file on each click, and the console line also adds
            // texelSize.
            Texture[] textures = Resources.FindObjectsOfTypeAll(typeof(Texture)) as Texture[];
            FileStream txtStream = new FileStream("d:/txtout.txt", FileMode.Create);
            StreamWriter writer = new System.IO.StreamWriter(txtStream);
            foreach (Texture texture in textures)
            {
                Debug.Log("Texture info:" + texture.name + "|\t" + texture.width + "|\t" + texture.height + "|\t" + texture.texelSize);
                writer.WriteLine("Texture info:" + texture.name + "|\t" + texture.width + "|\t" + texture.height);
            }
            writer.Close();
            txtStream.Close();
        }

        if (GUILayout.Button("Dump Bundle"))
        {
            // Each line holds the main asset name, or else the bundle name, followed directly by
            // the number of assets, with no separator; LoadAllAssets loads every asset in each
            // bundle to get that number.
            AssetBundle[] bundle = Resources.FindObjectsOfTypeAll(typeof(AssetBundle)) as AssetBundle[];
            FileStream bundleStream = new FileStream("d:/bundle.txt", FileMode.Create);
            StreamWriter bundleWriter = new System.IO.StreamWriter(bundleStream);
            foreach (AssetBundle mbundle in bundle)
            {
                if (mbundle.mainAsset != null)
                    bundleWriter.WriteLine("bundle:" + mbundle.mainAsset.name + mbundle.LoadAllAssets().Length);
                else
                    bundleWriter.WriteLine("bundle:" + mbundle.name + mbundle.LoadAllAssets().Length);
            }
            bundleWriter.Close();
            bundleStream.Close();
        }

        if (GUILayout.Button("Release Bundle"))
        {
            // Passes false to the global bundle controller's release call, leaving the meaning of
            // that flag to the controller.
            Global.Instance.bundleDownLoadControl.DestoryAllBundle(false);
        }

        if (GUILayout.Button("Dump Object"))
        {
            UnityEngine.Object[] objs = Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object));

            // Tallies the objects by exact runtime type; subclasses count under their own type,
            // not under their base.
            Dictionary<Type, int> dic = new Dictionary<Type, int>();

            foreach (UnityEngine.Object tempObj in objs)
            {
                if (dic.ContainsKey(tempObj.GetType()))
                {
                    dic[tempObj.GetType()] = dic[tempObj.GetType()] + 1;
                }
                else
                {
                    dic.Add(tempObj.GetType(), 1);
                }
            }


            FileStream txtStream = new FileStream("d:/all.txt", FileMode.Create);
            StreamWriter writer = new System.IO.StreamWriter(txtStream);

            //size
            writer.WriteLine((System.GC.GetTotalMemory(true)/1024/1024).ToString());

            //number
            writer.WriteLine(objs.Length);

            // For each type, writes a "Type:count" header and then one tab-indented name per
            // object; the inner loop rescans all objects for each type, so the cost grows as types
            // times objects.
            foreach (KeyValuePair<Type, int> pairs in dic)
            {
                writer.WriteLine(pairs.Key + ":" + pairs.Value);

                foreach (UnityEngine.Object tempObj in objs)
                {
                    if (tempObj.GetType() == pairs.Key)
                    {
                        //tab
                        writer.Write('\t');

                        //bundle
                        if (tempObj.GetType() == typeof(AssetBundle))
                        {
                            AssetBundle tempBundle = tempObj as AssetBundle;
                            if (tempBundle.mainAsset != null)
                            {
                                writer.WriteLine(tempBundle.mainAsset.name);
                            }
                            else
                            {
                                writer.WriteLine(tempBundle.ToString());
                            }
                        }
                        else
                        {
                            writer.WriteLine(tempObj.name);
                        }
                    }
                }
            }
            writer.Close();
            txtStream.Close();
        }

        // Must pair with the BeginArea above, or the GUI layout throws.
        GUILayout.EndArea();
    }

}
