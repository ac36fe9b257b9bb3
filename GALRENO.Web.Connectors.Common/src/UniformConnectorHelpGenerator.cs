using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using GALRENO.CentralServices.SC.Authentication;
using GALRENO.UniformAppServices.LogService;


namespace GALRENO.Web.Connectors.Common
{
	/// <summary>
	/// Help page that lists the WSDL and schema documents taken from the configuration object
	/// stored in Application scope under the key "ConnectorConfig".
	/// </summary>
	public class UniformConnectorHelpGenerator : System.Web.UI.Page
	{
		#region static member fields
		/// <summary>
		/// These fields are static, so they are shared by every request for the life of the
		/// application. Changes made to the Application object after the first load are never seen.
		/// </summary>
		private static bool m_bSpecificationExists;
		private static WebServiceSpecification m_serviceSpecification;
		private static bool m_bSpecificationLoaded;
		#endregion

		#region UI controls
		protected System.Web.UI.WebControls.Repeater WsdlDocumentList;
		protected System.Web.UI.WebControls.Repeater SchemaDocumentList;
		protected System.Web.UI.HtmlControls.HtmlGenericControl spanSchemaList;
		protected System.Web.UI.HtmlControls.HtmlGenericControl spanWsdlList;
		#endregion

		/// <summary>
		/// This method is only called once per web application lifetime
		/// </summary>
		private void loadSpecification()
		{
			object obj = Application.Contents[HttpApplicationConfigurationStore.DEFAULT_CONFIG_KEY];
			if ( obj == null )
				throw new ConnectorException( "No connector configuration object exists for this service.  In order to use the custom help generator, an object inheriting from UniformConnectorSettings must be stored in Application scope." );
			UniformConnectorConfiguration connectorConfig = obj as UniformConnectorConfiguration;
			if ( connectorConfig == null )
				throw new ConnectorException( "The connector configuration object stored in Application scope for this service cannot be cast to an instance of UniformConnectorSettings.  In order to use the custom help generator, an object inheriting from UniformConnectorSettings must be stored in Application scope." );

			// A null Specification still counts as loaded, so it is not read again and the page
			// binds no lists.
			if ( connectorConfig.Specification != null ) 
			{
				m_serviceSpecification = connectorConfig.Specification;
				m_bSpecificationExists = true;

			}

			// This flag is set only after the checks above have passed. If they throw, the next
			// request tries again.
			m_bSpecificationLoaded = true;
		}

		/// <summary>
		/// Gets the WebServiceSpecification for the web service.
		/// </summary>
		protected WebServiceSpecification Specification
		{
			get
			{
				return m_serviceSpecification;
			}
		}
		/// <summary>
		/// Returns true if a static WebServiceSpecification member was provided by the webservice
		/// </summary>
		protected bool SpecificationExists
		{
			get
			{
				return m_bSpecificationExists;
			}
		}

		/// <summary>
		/// Takes the contents of a static member WebServiceSpecification and binds it to two controls
		/// </summary>
		private void loadRepeatersWithSpecificationInfo()
		{
			// A duplicate Href throws an ArgumentException and a null Href throws an
			// ArgumentNullException. A Hashtable does not keep the array order, so the documents
			// may be listed in a different order.
			Hashtable schemaInfo = new Hashtable();			
			// Only a null array hides the section. An empty array leaves the section visible with
			// no items.
			if ( Specification.SchemaReferences != null )
			{
				foreach ( SchemaReference nextSchemaRef in Specification.SchemaReferences )
					schemaInfo.Add( nextSchemaRef.Href, nextSchemaRef );
			}
			else
				spanSchemaList.Visible = false;
			
			SchemaDocumentList.DataSource = schemaInfo;


			Hashtable wsdlInfo = new Hashtable();			
			if ( Specification.WsdlReferences != null )
			{
				foreach ( WsdlReference nextWsdlRef in Specification.WsdlReferences )
					wsdlInfo.Add( nextWsdlRef.Href, nextWsdlRef );
			}
			else
				spanWsdlList.Visible = false;
			
			WsdlDocumentList.DataSource = wsdlInfo;

		}
		
		/// <summary>
		/// This method is called before any custom UI code is rendered - usually directly before OnLoad
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if ( !m_bSpecificationLoaded )
				loadSpecification();

			if ( m_bSpecificationExists )
			{
				loadRepeatersWithSpecificationInfo();
				// Binding happens only when a specification exists; otherwise the repeaters stay
				// unbound.
				Page.DataBind();
			}		
		}

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(Page_Load);
		}

	}
}
