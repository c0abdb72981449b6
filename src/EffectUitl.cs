/*
 * Static helpers walk a GameObject's transform hierarchy and change how its renderers and
 * particles are drawn: layer, NGUI panel depth, render queue, material colour and shader. Most of
 * them recurse over children. setShader stores each material's original shader in a dictionary the
 * caller owns, keyed by position in the tree, so that a later call with a null shader can put it
 * back. setObjRenderQueue places an object's materials just above a given UIWidget's draw call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class EffectUitl
{
    const bool isResetShader = false;

    const string GUI_TICK = "GUI";
    const string FIGHT_TICK = "FIGHT";

    public static void resetShader(Transform t)
    {
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            return;
        }
    }

    public static void transLayer(GameObject go, int layer) 
    {
        // The root and every active renderer beneath it move to the layer. Reading
        // Renderer.material gives each renderer its own material instance, so the two parameters
        // set below leave shared materials untouched.
        go.layer = layer;
        Renderer[] rendererArr = go.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < rendererArr.Length; i++)
        {
            rendererArr[i].gameObject.layer = layer;
            rendererArr[i].material.SetInt("_DLSky", -1);
            rendererArr[i].material.SetInt("_EdgeLightX", 0);
        }
    }


    /// <summary>
    /// Numbers every UIPanel in a pre-order walk, giving each one depth + offset * count, with
    /// count shared through cdata across all recursive calls. Example: depth 100 and offset 10 give
    /// the first panel 100, the next 110, then 120. Passing null starts from zero, while an
    /// existing CountData continues its numbering.
    /// </summary>
    public static void resetPanelDepth(Transform t, int depth, int offset, CountData cdata) 
    {
        if (cdata == null)
        {
            cdata = new CountData();
        }
        UIPanel p = t.gameObject.GetComponent<UIPanel>();
        if (p != null)
        {
            p.depth = depth + offset * cdata.count;
            p.startingRenderQueue = depth + offset * cdata.count;
            p.renderQueue = UIPanel.RenderQueue.StartAt;
            cdata.count++;
        }

        int childNum = t.childCount;
        for (int i = 0; i < childNum; i++)
        {
            resetPanelDepth(t.GetChild(i), depth, offset, cdata);
        }
    }


    /// <param name="shaderDic">Key：材质球初始索引，Value：Shader</param>
    /// <param name="start">初始索引</param>
    /// <param name="callBack">参数设置回调</param>
    /// <param name="parShader">粒子替换shader</param>
    public static void setShader(Transform t,Dictionary<int, Shader> shaderDic, Shader shader, int start = 0,ShaderCallback callBack = null,bool showPar = false,Shader parShader = null)
    {
        if (t == null)
        {
            return;
        }
        // A NeverChangeShader marker stops this node and all of its descendants, because the
        // return comes before the child loop.
        if (t.GetComponent<NeverChangeShader>() != null)
        {
            return;
        }

        // The key space for saved shaders is start*10 plus the material slot. A child at position
        // i recurses with start = sIndex + i + 1, so each node's sIndex spells its path in decimal
        // digits and keys stay apart while no node has 10 or more materials or children. Example:
        // a root with start 0 gives child 1 sIndex 20, and that child's child 2 gets sIndex 230.
        int sIndex = start*10;
        // Non-particle renderers switch to shader, or get their saved originals back when shader
        // is null. Particle objects take parShader, are restored when showPar is set and an entry
        // was saved, or are otherwise shown or hidden by showPar.
        if (t.gameObject.GetComponent<ParticleSystem>() == null)
        {
            Renderer r = t.gameObject.GetComponent<Renderer>();
            if (r != null && r.material != null)
            {
                for (int i = 0; i < r.materials.Length; i++)
                {
                    int index = sIndex + i;
                    if (shader != null)
                    {
                        Shader oShader = r.materials[i].shader;
                        //保存原始shader
                        if (!shaderDic.ContainsKey(index) || (shaderDic.ContainsKey(index) && shaderDic[index] != oShader && oShader != shader))
                        {
                            shaderDic[index] = oShader;
                        }
                        //替换shader
                        r.materials[i].shader = shader;
                        //参数改变
                        if (callBack != null)
                        {
                            callBack(r.materials[i]);
                        }
                    }
                    else
                    {
                        //恢复原始shader
                        if (shaderDic.ContainsKey(index))
                        {
                            Shader oShader = shaderDic[index];
                            r.materials[i].shader = oShader;
                            //参数恢复
                            if (callBack != null)
                            {
                                callBack(r.materials[i]);
                            }
                        }
                    }
                }
            }
        }
        else if(parShader != null)
        {
            Renderer r = t.gameObject.GetComponent<Renderer>();
            for (int i = 0; i < r.materials.Length; i++)
            {
                int index = sIndex + i;
                Shader oShader = r.materials[i].shader;
                //保存原始shader,暂时不需要处理参数
                if (!shaderDic.ContainsKey(index) || (shaderDic.ContainsKey(index) && shaderDic[index] != oShader && oShader != parShader))
                {
                    shaderDic[index] = oShader;
                }
                //替换shader
                r.materials[i].shader = parShader;
            }
        }
        else if (showPar && shaderDic.ContainsKey(sIndex))
        {
            Renderer r = t.gameObject.GetComponent<Renderer>();
            for (int i = 0; i < r.materials.Length; i++)
            {
                int index = sIndex + i;
                if (shaderDic.ContainsKey(index))
                {
                    r.materials[i].shader = shaderDic[index];
                }
            }
        }
        else
        {
            // With no parShader and nothing to restore, the particle object is hidden when showPar
            // is false and shown when it is true.
            t.gameObject.SetActive(showPar);
        }

        int childNum = t.childCount;
        for (int i = 0; i < childNum; i++)
        {
            setShader(t.GetChild(i), shaderDic, shader, sIndex + i + 1, callBack, showPar, parShader);
        }
    }


    public static void setShaderParam(Transform t,ShaderCallback callBack)
    {
        if (t == null)
        {
            return;
        }

        // Unlike setShader, this runs the callback on every material of every non-particle
        // renderer and does not stop at NeverChangeShader.
        if (t.gameObject.GetComponent<ParticleSystem>() == null)
        {
            Renderer r = t.gameObject.GetComponent<Renderer>();
            if (r != null && r.material != null)
            {
                for (int i = 0; i < r.materials.Length; i++)
                {
                    //参数改变
                    if (callBack != null)
                    {
                        callBack(r.materials[i]);
                    }
                }
            }
        }

        int childNum = t.childCount;
        for (int i = 0; i < childNum; i++)
        {
            setShaderParam(t.GetChild(i), callBack);
        }
    }

    public static void setColor(Transform t, Color color,bool isAlpha)
    {
        if (t == null)
        {
            return;
        }

        // Only descendants change, never t itself. Particle children are hidden when isAlpha is
        // true and shown otherwise, and other renderers get their material colour set. The walk
        // still descends into particle children.
        int childNum = t.childCount;
        for (int i = 0; i < childNum; i++)
        {
            Transform ct = t.GetChild(i);
            if (ct.gameObject.GetComponent<ParticleSystem>() != null)
            {
                ct.gameObject.SetActive(!isAlpha);
            }
            else 
            {
                Renderer r = ct.gameObject.GetComponent<Renderer>();
                if (r != null && r.material != null)
                {
                    r.material.color = color;
                }
            }
            setColor(ct,color,isAlpha);
        }
    }

    /// <summary>
    /// 完全替换RQ
    /// </summary>
    /// <param name="t"></param>
    /// <param name="addDepth"></param>
    public static void resetAddDepth(Transform t, int addDepth = 0) 
    {
        // The render queue of the first material on every descendant renderer is set to addDepth,
        // not increased by it. The root's own renderer keeps its queue.
        int childNum = t.childCount;
        for (int i = 0; i < childNum; i++)
        {
            Transform ct = t.GetChild(i);
            Renderer r = ct.gameObject.GetComponent<Renderer>();
            if (r != null && r.material != null)
            {
                int oRQ = r.material.renderQueue;
                r.material.renderQueue = addDepth;
            }
            resetAddDepth(ct, addDepth);
        }
    }

    public static void setParticleState(GameObject go,bool val)
    {
        // Passing true includes inactive particle systems, so inactive ones can be switched on as
        // well.
        ParticleSystem[] pArr = go.GetComponentsInChildren<ParticleSystem>(true);
        int len = pArr.Length;
        for (int i = 0; i < len; i++)
        {
            pArr[i].gameObject.SetActive(val);
        }
    }

    public static void disposeMaterial(Transform t)
    {
        
    }

    /// <param name="obj">子授渲染物体</param>
    /// <param name="widget">参照物</param>
    public static void setObjRenderQueue(GameObject obj, UIWidget widget,int offset = 1,int sortType = 2)
    {
        int beginDepth = 0;
        if (widget != null && widget.drawCall != null)
        {
            beginDepth = widget.drawCall.finalRenderQueue + offset;
        }
        // beginDepth stays 0 when there is no widget or draw call, and the method then leaves
        // every material as it is.
        if (beginDepth == 0)
        {
            return;
        }

        List<int> depths = new List<int>();
        List<Material> matList = new List<Material>();
        Renderer[] rendererArr = obj.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < rendererArr.Length; i++)
        {
            Material[] matArr = rendererArr[i].materials;
            for (int j = 0; j < matArr.Length; j++)
            {
                matList.Add(matArr[j]);
                int qq = matArr[j].renderQueue;
                if (!depths.Contains(qq))
                {
                    depths.Add(qq);
                }
            }
        }

        //不排序，所有子物体统一一个深度
        if (sortType == 1)
        {
            for (int i = 0; i < matList.Count; i++)
            {
                matList[i].renderQueue = beginDepth;
            }
            return;
        }

        //排序渲染
        depths.Sort();
        Dictionary<int, int> indexDic = new Dictionary<int, int>();
        for (int i = 0; i < depths.Count; i++)
        {
            indexDic.Add(depths[i], i);
        }
        for (int i = 0; i < matList.Count; i++)
        {
            int index = indexDic[matList[i].renderQueue];
            matList[i].renderQueue = beginDepth+ index;
        }
    }


    /// <param name="go">根节点物体</param>
    /// <param name="isUI">是否为ui粒子播放</param>
    public static void setParticleScaleMode(GameObject go, bool isUI)
    {
        if (go == null)
        {
            return;
        }
        ParticleSystem[] pArr = go.GetComponentsInChildren<ParticleSystem>();
        int len = pArr.Length;
        for (int i = 0; i < len; i++)
        {
            // UI particles scale with their parents and have their own scale reset to one, while
            // other particles use only their local scale. Inactive systems are skipped.
            if (isUI)
            {
                pArr[i].scalingMode = ParticleSystemScalingMode.Hierarchy;
                pArr[i].transform.localScale = Vector3.one;
            }
            else
            {
                pArr[i].scalingMode = ParticleSystemScalingMode.Local;
            }
        }
    }
}

/// <summary>
/// A mutable counter passed by reference through resetPanelDepth's recursion, so every level sees
/// the same count.
/// </summary>
public class CountData 
{
    public int count = 0;
}
