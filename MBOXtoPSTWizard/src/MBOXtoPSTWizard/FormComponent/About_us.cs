/*
 * Shows the company, product and version taken from ApplicationSettingInfo. The logger is stored
 * but not used by this code.
 */
using System;
using System.Windows.Forms;
using Logger;
using RalteVik.Models;

namespace RalteVik.FormComponent
{
    /// <summary>
    /// The company, the product and its version.
    /// </summary>
    public partial class About_us : Form
    {
        private ExceptionLogger m_LogObj;

        public About_us(ExceptionLogger p_LogObj)
        {
            InitializeComponent();
            m_LogObj = p_LogObj;
            lblCompany.Text = ApplicationSettingInfo.Company;
            lblProduct.Text = ApplicationSettingInfo.Product;
            // The version value is shown with a "Version " prefix.
            lblVersion.Text = "Version " + ApplicationSettingInfo.Version;
        }
    }
}
