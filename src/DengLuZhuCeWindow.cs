/*
 * Runs a login and registration window. InitAwake finds the username, password and activation-code
 * inputs, hooks an input callback on each code box, blanks their default texts and closes the
 * window, so it must run before any other member. The code boxes are kept in a Hashtable keyed by
 * a number parsed from each box's name. Typing moves focus between boxes, and the login click
 * joins the boxes in key order and passes user, password and code to the network manager's
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class DengLuZhuCeWindow : MonoBehaviour
{
    private GameObject dengluWnd;
    
    private UIInput userInput;
    private UIInput passwordInput;
    
    /// <summary>
    /// Index of the activation box that focus moves to. It is reset from the sender's name on every
    /// input.
    /// </summary>
    private int uiCount = 0;
    private Hashtable jihuoList = new Hashtable() ;
    
    public void InitAwake()
    {
        transform.localPosition = Vector3.zero;
        dengluWnd = transform.Find("DengLuUI").gameObject;
        
        userInput=transform.Find("DengLuUI/UserUI/Input").GetComponent<UIInput>();
        
        passwordInput=transform.Find("DengLuUI/PasswordUI/Input").GetComponent<UIInput>();
        
        Transform JiHuoMaTransform = transform.Find("DengLuUI/JiHuoMaUI/InputGrid");
        
        for(int i=0; i<JiHuoMaTransform.childCount; i++){
            Transform tempTransform = JiHuoMaTransform.GetChild(i);
            // The characters after the first five of the child's name become its key, so a name
            // like "xxxxx3" maps to key 3. A name whose remainder is not a number throws.
            int uiIndex =int.Parse(tempTransform.name.Substring(5,tempTransform.name.Length-5));
            UIInput uiInput = tempTransform.GetComponent<UIInput>();
            jihuoList.Add(uiIndex, uiInput);
            
            UIEventListener listener = UIEventListener.Get(uiInput.gameObject);
            listener.onInput += OnInputJiHuo ;
        }
        
        SetInputDefaultText() ;
        Close();
    }
    
    /// <summary>
    /// 输入激活码
    /// </summary>
    private void OnInputJiHuo(GameObject go , string text)
    {
       int index = int.Parse(go.name.Substring(5,go.name.Length-5));
       
       uiCount = index ;
       
        // Backspace on an empty box moves focus to the previous box, clamped at box 0. Backspace
        // on a box that still holds text does nothing here.
        if(text == "\b"){
            UIInput currUIInput = (UIInput)jihuoList[index] ;
            if(currUIInput.text.Length > 0) return ;
            
            uiCount -= 1;
            if(uiCount <= 0) uiCount = 0 ;
            UIInput clearInput = (UIInput)jihuoList[uiCount] ;
            clearInput.selected = true ;
        }else{
            // Other input moves focus on once the current box holds exactly five characters. From
            // the last box it returns early: with 4 boxes, input in box 3 gives uiCount 4 >= 4.
            uiCount += 1;
            if(uiCount >= jihuoList.Count) return;
            UIInput currInput = (UIInput)jihuoList[index];
            if(currInput.text.Length == 5){
                UIInput input = (UIInput)jihuoList[uiCount];
                input.selected = true ;
            }
        }
    }
    
    public void Open()
    {
        gameObject.SetActive(true);
    }
    
    private void SetInputDefaultText()
    {
        userInput.defaultText = string.Empty ;
        passwordInput.defaultText = string.Empty ;
        
        userInput.label.text = string.Empty ;
        passwordInput.label.text = string.Empty;
        
        // Lookups run 0..Count-1, so this relies on the keys parsed in InitAwake running
        // contiguously from zero.
        for(int i=0;i<jihuoList.Count;i++){
            UIInput comp = (UIInput)jihuoList[i] ;
            comp.defaultText = string.Empty ;
            comp.label.text = string.Empty ;
        }
    }
    
    public void Close()
    {
        gameObject.SetActive(false);
        // Re-activating the login panel means the next Open shows the login view rather than the
        // registration view.
        dengluWnd.SetActive(true);
    }
    
    public void OpenZhuCe()
    {
        dengluWnd.SetActive(false);
    }
    
    public void OnClickDengLu(GameObject go)
    {
        string user = userInput.text == string.Empty ? string.Empty :userInput.text ;
        string pwd = passwordInput.text == string.Empty ? string.Empty :passwordInput.text ;
        
        string jihuo = string.Empty ;
        // The code is joined in key order, so boxes "ABCDE" and "FGHIJ" give "ABCDEFGHIJ".
        for(int i=0; i<jihuoList.Count; i++){
        	UIInput compInput = (UIInput)jihuoList[i] ;
        	jihuo += compInput.text ;
        }
        StartCoroutine(Main.netMgr.SendActivationAndReg(user,pwd,jihuo));
    }
}
