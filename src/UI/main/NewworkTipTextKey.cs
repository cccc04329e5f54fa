/*
 * The enum has no access modifier, so it is internal to its assembly.
 */
using UnityEngine;

namespace UI.main
{
    /**
     * 网络提示对话框中的文本
     */
    enum NewworkTipTextKey
    {
        resCheck,          
	    resDownload,       
	    serverConnect,     
	    resUnzip,         
	    networkFail,       
	    resDownloadFail    
    }
}
