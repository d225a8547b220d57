/*
 * Runs one scene-specific scripted action chosen by scenemodel, such as opening a door, starting a
 * flight or jump, shaking the camera or playing a particle effect. Nothing happens, not even
 * Finish, unless the node's scene equals the loaded level. The bridge, stone door and ship
 * branches hand the node id on and do not call Finish here, as does NpcMove when a MoveTask object
 * exists. Every other branch finishes right after starting its action.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 模型控制任务
/// </summary>
public class ModelControlTask : Task {
	private GameObject dadou_EClone;
	
	public ModelControlTask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{
		//分场景处理，真正的模型控制---
		
		//当场景和任务中指定场景相同时---实际上可以不比较场景
		if(taskNode.scenename.ToString() == Application.loadedLevelName)
		{
			// The checks are separate ifs, but scenemodel holds one value, so at most one branch
			// runs.
			if(taskNode.scenemodel == SceneModel.wxc_Qiao)
			{
				Main.leveMgr.WXC.SetShiQiaoSwich(taskNode.id);
			}
			
			if(taskNode.scenemodel == SceneModel.lyz_Men)
			{
				Main.leveMgr.LYZ.OpenStoneDoor(taskNode.id);
			}
			
			//xiHuxd_Chuan
			if(taskNode.scenemodel == SceneModel.xiHuxd_Chuan)
			{
				//对话框显示
				FightUIInterface.StartShipTask(taskNode.id);
			}
			
			//少室山条崖关卡
			if(taskNode.scenemodel == SceneModel.shaoLinSi_tiaoYa)
			{
				// The jump starts with the node id, and the node finishes in the same call.
				GameObject shaoLinSi = GameObject.Find("ParticularStory");
				ShaoLinSiTiaoYa story = shaoLinSi.GetComponent<ShaoLinSiTiaoYa>();
				story.StarJump(taskNode.id);
				Finish(taskNode.id, string.Empty);
			}
			
			//天人教悬崖 无名少年略动作
			if(taskNode.scenemodel == SceneModel.TianRenJiaoHY_B001Fly)
			{
				GameObject tianrenjiao_B001Fly = GameObject.Find("B001Fly");
				NpcFly npcComponet = tianrenjiao_B001Fly.GetComponent<NpcFly>();
				npcComponet.StarFly(20100,"tiaozou");
				Finish(taskNode.id, string.Empty);
			}
			
			//天人教悬崖 保飞略动作
			if(taskNode.scenemodel == SceneModel.TianRenJiaoHY_B013Fly)
			{
				GameObject tianrenjiao_B013Fly = GameObject.Find("B013Fly");
				NpcFly npcComponet = tianrenjiao_B013Fly.GetComponent<NpcFly>();
				npcComponet.StarFly(21300,"zibao");
				Finish(taskNode.id, string.Empty);
			}
			
			//天人教总坛 保飞略动作
			if(taskNode.scenemodel == SceneModel.TianRenJiaoZongTan_ZiBao)
			{
				GameObject tianrenjiao_B013ZiBao = GameObject.Find("B013ZiBao");
				NpcZiBao npcComponet = tianrenjiao_B013ZiBao.GetComponent<NpcZiBao>();
				npcComponet.StarFly(21300,"zibao");
				Finish(taskNode.id, string.Empty);
			}
			
			//崔岩门屏幕抖动
			if(taskNode.scenemodel == SceneModel.cuiyanmen_DouDong)
			{
				// The shake branches call camera manager routines with no node data and finish at
				// once.
				Main.cameraMgr.CYMShakeCamera();
				Finish(taskNode.id, string.Empty);
			}
			
			//荣进镜头抖动
			if(taskNode.scenemodel == SceneModel.RongJinZongBu_DouDong1)
			{
				Main.cameraMgr.RJZBShakeCamera1();
				Finish(taskNode.id, string.Empty);
			}
			
			if(taskNode.scenemodel == SceneModel.RongJinZongBu_DouDong2)
			{
				Main.cameraMgr.RJZBShakeCamera2();
				Finish(taskNode.id, string.Empty);
			}
			
			//进练武厅行走
			if(taskNode.scenemodel == SceneModel.NpcMove)
			{
				
			    // If MoveTask exists, NpcMoveSpTask receives the whole node; otherwise the node
			    // finishes at once.
			    GameObject moveTask =  GameObject.Find("MoveTask");
				if(moveTask!=null){
				    NpcMoveSpTask task = moveTask.GetComponent<NpcMoveSpTask>();
				    task.StartMove(taskNode);
				}else{
			       Finish(taskNode.id, string.Empty);
				}
			}

			//天人教总坛略动作
			if(taskNode.scenemodel == SceneModel.TianRenJiaoZongTan_DaDou)
			{
				GameObject storyObj = GameObject.Find("StoryPartile");
				if(storyObj != null)
				{
					ParticlePlay tempaddParticle = storyObj.GetComponent<ParticlePlay>();
					// Open plays the dadou_E effect; any other switch value calls Play with an
					// empty name.
					if(taskNode.switchoc == SwitchType.open)  
					{	
						tempaddParticle.Play("dadou_E", null);
					}else
					{
						tempaddParticle.Play(string.Empty, null);
					}
				}
				Finish(taskNode.id, string.Empty);
			}
			
			//崔岩门灭绝略动作
			if(taskNode.scenemodel == SceneModel.CuiYanMen_MengJi)
			{
				// The effect is attached to the first actor with this id. If no such actor or no
				// StoryPartile object exists, nothing plays, but the node still finishes.
				ArrayList actlist = Main.actorMgr.GetActorsFromID(20700);
				if(actlist.Count > 0)
				{
					Actor act = (Actor)actlist[0];
					GameObject storyObj = GameObject.Find("StoryPartile");
					if(storyObj != null)
					{
						ParticlePlay tempaddParticle = storyObj.GetComponent<ParticlePlay>();
						tempaddParticle.Play("B007mengji_E", act.GetObject());
					}
				}
				Finish(taskNode.id, string.Empty);
			}
			
			//崔岩门徐力略动作
			if(taskNode.scenemodel == SceneModel.CuiYanMen_XuLi)
			{
				ArrayList actlist = Main.actorMgr.GetActorsFromID(20700);
				if(actlist.Count > 0)
				{
					Actor act = (Actor)actlist[0];
					GameObject storyObj = GameObject.Find("StoryPartile");
					if(storyObj != null)
					{
						ParticlePlay tempaddParticle = storyObj.GetComponent<ParticlePlay>();
						tempaddParticle.Play("B007xuli_E", act.GetObject());
					}
				}
				Finish(taskNode.id, string.Empty);
			}
			
			//崔岩门虚重略动作
			if(taskNode.scenemodel == SceneModel.CuiYanMen_XuZhong)
			{
				ArrayList actlist = Main.actorMgr.GetActorsFromID(20700);
				if(actlist.Count > 0)
				{
					Actor act = (Actor)actlist[0];
					GameObject storyObj = GameObject.Find("StoryPartile");
					if(storyObj != null)
					{
						ParticlePlay tempaddParticle = storyObj.GetComponent<ParticlePlay>();
						tempaddParticle.Play("B007xuzhong_E", act.GetObject());
					}
				}
				Finish(taskNode.id, string.Empty);
			}
			
			//荣进禁区3略动作
			if(taskNode.scenemodel == SceneModel.RongJinZongBu_JiNeng3_JQ)
			{
				// Same pattern with a different actor id and effect; a missing StoryPartile object
				// here also logs an error.
				ArrayList actlist = Main.actorMgr.GetActorsFromID(10700);
				if(actlist.Count > 0)
				{
					Actor act = (Actor)actlist[0];
					GameObject storyObj = GameObject.Find("StoryPartile");
					if(storyObj != null)
					{
						ParticlePlay tempaddParticle = storyObj.GetComponent<ParticlePlay>();
						tempaddParticle.Play("A002jineng3JQ_E", act.GetObject());
					}else
					{
						Debug.LogError("RongJinZongBu StoryPartile not Found!! ");
					}
				}
				
				
				Finish(taskNode.id, string.Empty);
			}
			
			//荣进禁区4略动作
			if(taskNode.scenemodel == SceneModel.RongJinZongBu_JiNeng4_JQ)
			{
				ArrayList actlist = Main.actorMgr.GetActorsFromID(10700);
				if(actlist.Count > 0)
				{
					Actor act = (Actor)actlist[0];
					GameObject storyObj = GameObject.Find("StoryPartile");
					if(storyObj != null)
					{
						ParticlePlay tempaddParticle = storyObj.GetComponent<ParticlePlay>();
						tempaddParticle.Play("A002jineng4JQ_E", act.GetObject());
					}
				}
				Finish(taskNode.id, string.Empty);
			}
			
			//无垠阵信号弹略动作
			if(taskNode.scenemodel == SceneModel.WuLingZhen_XinHaoDan)
			{
				// Found by hierarchy path; the node finishes whether or not the object exists.
				GameObject storyObj = GameObject.Find("03_Particle/XinHaoDan_E/bao");
				if(storyObj != null)
				{
					ParticleSystem partSystem = storyObj.GetComponent<ParticleSystem>();
					partSystem.Play();	
				}
				Finish(taskNode.id, string.Empty);
			}	
		}
	}
}
